/*
 * Extends the WinForms WebBrowser so that a WM_MOUSELEAVE reaching the default window procedure
 * raises MouLeave to its subscribers.
 */
using System;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.WebListView
{
   class MyWebBrowser: WebBrowser
    {
        const int WM_MOUSELEAVE = 0x02A2; 

        public  delegate void MouLeaveDel(Object sender, EventArgs e);
        MouLeaveDel ak;
        public event MouLeaveDel MouLeave
        {
            add
            {
                ak += value;
            }
            remove
            {

                ak -= value;
            }
        }
        public MyWebBrowser()
        {

        }

        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_MOUSELEAVE)
            {
                if (ak != null)
                {
                    ak(this, new EventArgs());
                }
                // Returning here keeps base.DefWndProc from ever seeing WM_MOUSELEAVE, even when
                // no handler is subscribed.
                return;
            }
            base.DefWndProc(ref m);
        }
    }
}
