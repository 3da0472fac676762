using System.Windows.Forms;

namespace BrilaTec
{
    public partial class WsqExampleMainForm : Form
    {
     
    }//end-class-WsqExampleMainForm

}//end-namespace
