/*
 * A CheckBox that paints one of eight caller-supplied bitmaps over its own rendering. The image
 * set is chosen by Checked (the Yes set when checked, the No set when not), then by Enabled, then
 * by the hover and press flags that the mouse overrides record. Setting either Normal image
 * repaints at once; the other setters wait for the next paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoSlip.CustContrls
{
	public class NewCheckButton : System.Windows.Forms.CheckBox
	{
		/// <summary>
		/// Holds one image per visual state; a null entry means nothing is drawn over the base
		/// control in that state.
		/// </summary>
		public struct BtnBmp
		{
			public Bitmap Normal;
			public Bitmap MouseDown;
			public Bitmap MouseOn;
			public Bitmap Disabled;
		}
		private BtnBmp YesBtn = new BtnBmp();
		private BtnBmp NoBtn = new BtnBmp();
		/// <summary>
		/// Press and hover flags read by OnPaint; only the mouse overrides below change them.
		/// </summary>
		private bool IsDown = false;
		private bool IsEnter = false;
		private System.ComponentModel.IContainer components;
		public Bitmap YesBtnNormal
		{
			get { return YesBtn.Normal; }
			set 
			{ 
				YesBtn.Normal = value; 
				// The Normal image is what shows when the control is idle, so it is redrawn
				// straight away.
				this.Refresh(); 
			}
		}
		public Bitmap YesBtnMouseOn
		{
			get { return YesBtn.MouseOn; }
			set { YesBtn.MouseOn = value; }
		}
		public Bitmap YesBtnMouseDown
		{
			get { return YesBtn.MouseDown; }
			set { YesBtn.MouseDown = value; }
		}
		public Bitmap YesBtnDisabled
		{
			get { return YesBtn.Disabled; }
			set { YesBtn.Disabled = value;  }
		}

		public Bitmap NoBtnNormal
		{
			get { return NoBtn.Normal; }
			set 
			{ 
				NoBtn.Normal = value;
				this.Refresh();
			}
		}
		public Bitmap NoBtnMouseOn
		{
			get { return NoBtn.MouseOn; }
			set { NoBtn.MouseOn = value; }
		}
		public Bitmap NoBtnMouseDown
		{
			get { return NoBtn.MouseDown; }
			set { NoBtn.MouseDown = value; }
		}
		public Bitmap NoBtnDisabled
		{
			get { return NoBtn.Disabled; }
			set { NoBtn.Disabled = value; }
		}

		public NewCheckButton()
		{
			InitializeComponent();
			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one leaves FlatStyle at its default.
		/// </summary>
		public NewCheckButton(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			IsEnter = true;
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			IsEnter = false;
		}
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown (mevent);
			IsDown = true;
		}
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// Only this handler forces a repaint; the enter, leave and down handlers just record
			// state for the next paint.
			base.OnMouseUp (mevent);
			IsDown = false;
			this.Refresh();
		}
		/// <summary>
		/// The base painting runs first, so the bitmap is drawn over it at x=0. Both sets are
		/// centred vertically using NoBtn.Normal's height: Height 24 with a 16-pixel image gives
		/// (24-16)/2+1 = 5, the same as the fallback.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint (pevent);
			Graphics g = pevent.Graphics;
			Point DrawLoc;
			if (NoBtn.Normal != null)
			{
				DrawLoc = new Point(0,(this.Height - NoBtn.Normal.Height)/2 + 1);
			}
			else
			{
				DrawLoc = new Point(0,5);
			}
			if (!Checked)
			{
				if (Enabled)
				{
					if (IsEnter)
					{
						// IsDown only counts while the pointer is over the control; pressing and
						// then leaving shows the Normal image.
						if (IsDown)
						{
							// A missing image for the chosen state has no fallback, so nothing is
							// drawn over the base control.
							if (NoBtn.MouseDown != null)
							{
								g.DrawImage(NoBtn.MouseDown,DrawLoc);
								return;
							}
						}
						else
						{
							if (NoBtn.MouseOn != null)
							{
								g.DrawImage(NoBtn.MouseOn,DrawLoc);
								return;
							}
						}
					}
					else
					{
						if (NoBtn.Normal != null)
						{
							g.DrawImage(NoBtn.Normal,DrawLoc);
							return;
						}
					}
				}
				else
				{
					if (NoBtn.Disabled != null)
					{
						g.DrawImage(NoBtn.Disabled,DrawLoc);
						return;
					}
				}
			}
			else
			{
				if (Enabled)
				{
					if (IsEnter)
					{
						if (IsDown)
						{
							if (YesBtn.MouseDown != null)
							{
								g.DrawImage(YesBtn.MouseDown,DrawLoc);
								return;
							}
						}
						else
						{
							if (YesBtn.MouseOn != null)
							{
								g.DrawImage(YesBtn.MouseOn,DrawLoc);
								return;
							}
						}
					}
					else
					{
						if (YesBtn.Normal != null)
						{
							g.DrawImage(YesBtn.Normal,DrawLoc);
							return;
						}
					}
				}
				else
				{
					if (YesBtn.Disabled != null)
					{
						g.DrawImage(YesBtn.Disabled,DrawLoc);
						return;
					}
				}
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the designer container is disposed here; the bitmaps are left to whoever
				// set them.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
