using System;
using System.Windows.Forms;

namespace BrilaTec
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must come before any window is created, or this call throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new WsqExampleMainForm());
        }//end_Main
    }//end_Program

}//end_namespace
