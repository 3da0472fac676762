using System;
using System.Windows.Forms;

namespace IxmeZaExample_Cs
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
            Application.Run(new IxmeZaExample_CsMainForm());
        }//end_Main
    }//end_Program
}
