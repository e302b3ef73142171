using System;
using System.Windows.Forms;
using PhotoSlip.CustContrls;

namespace PhotoSlip
{
    public partial class FormMain : FormBase
    {
        public FormMain()
        {
        }

        public void UpdateTitleMiddle()
        {
        }
    }
}
