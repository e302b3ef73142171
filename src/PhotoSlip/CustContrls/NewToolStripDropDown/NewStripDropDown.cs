/*
 * Shows a ListBox as a popup by wrapping it in a ToolStripControlHost, which is the drop-down's
 * only item. Callers fill the list through AddItem or Items and open it with ShowDropDown. They
 * learn the chosen text through SelItemStr, which fires whenever the selection changes to an
 * actual item.
 */
using System;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls.NewToolStripDropDown
{
    public class NewStripDropDown : ToolStripDropDown
    {
        private ToolStripControlHost ControlHost;
      
        private ListBox UListBox = new ListBox();
        public NewStripDropDown()
        {
            // Empty padding and margin let the hosted list fill the popup with no gap.
            Padding = Padding.Empty; Margin = Padding.Empty;
            UListBox.SelectedIndexChanged += new EventHandler(UListBox_SelectedIndexChanged);
            CreateHost(UListBox);
        }
        private void CreateHost(Control control)
        {
            if (control == null)
            {
                throw new ArgumentException("control");
            }
            ControlHost = new ToolStripControlHost(control, "popupControlHost");
            ControlHost.AutoSize = false; ControlHost.Padding = Padding.Empty; ControlHost.Margin = Padding.Empty;
            // The popup size is taken once from the control's size plus padding, which is zero
            // here. The drop-down therefore matches the list box's size at creation time.
            Size = new System.Drawing.Size(control.Size.Width + Padding.Horizontal, control.Size.Height + Padding.Vertical);
            base.Items.Add(ControlHost);
        }
        public void ListBoxWidth(int width)
        {
            UListBox.Width = width;
        }
        public void AddItem(string itemStr)
        {
            UListBox.Items.Add(itemStr);
        }
        public delegate void SelItemStrDel(string itemstr);
        public event SelItemStrDel SelItemStr;
        private void UListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after the selection is cleared (index -1), so no event is
            // raised then.
            if (SelItemStr != null && UListBox.SelectedItem != null)
                SelItemStr(UListBox.SelectedItem.ToString());
        }
        public int SelectedIndex
        {
            get { return UListBox.SelectedIndex; }
            set { UListBox.SelectedIndex = value; }
        }
        /// <summary>
        /// Hides ToolStripDropDown.Items, so callers see the list box's entries rather than the
        /// single host item added in CreateHost.
        /// </summary>
        public new System.Windows.Forms.ListBox.ObjectCollection Items
        {
            get { return UListBox.Items; }
            set { }
        }

        public void ShowDropDown(Control control, System.Drawing.Point position, string itemstr)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, and so SelItemStr, when the index
            // changes. A string not in the list gives IndexOf -1, which clears the selection. An
            // empty string leaves the current selection as it is.
            if (itemstr != "")
                UListBox.SelectedIndex = UListBox.Items.IndexOf(itemstr);
            Show(control, position);
        }
    }
}
