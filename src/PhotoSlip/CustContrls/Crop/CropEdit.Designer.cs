namespace PhotoSlip.CustContrls.Crop
{
	partial class CropEdit
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// CropEdit
			// 
			this.Name = "CropEdit";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CropEdit_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CropEdit_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CropEdit_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CropEdit_MouseUp);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Timer timer1;
	}
}
