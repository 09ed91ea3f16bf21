using System;
using System.Windows.Forms;
using System.Drawing;

namespace FirmwareBatchTools
{
	public class HexEdit : UserControl
	{
		private Panel    pnlHeadline;
		private Label    label2;
		private Label    label1;
		private Panel    pnlScroll;
		private Panel    pnlDivider;
		private Panel    pnlAddress;
		
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Row height in pixels; row r holds the bytes r * 16 to r * 16 + 15.
		/// </summary>
		private const int RowHeight = 14;
		private Label[]  columnHeaders = new Label[16];
		private byte[]   data = new byte[0];
		/// <summary>
		/// Index of the byte that typing edits; data.Length means a new byte is added.
		/// </summary>
		private int      cursor = 0;
		private bool     lowNibble = false;
		
		/// <summary>
		/// Raised when the bytes are edited by typing.
		/// </summary>
		public event EventHandler DataChanged;
		
		/// <summary>
		/// A copy of the bytes, so editing never changes an array the caller holds.
		/// </summary>
		public byte[] Data
		{
			get { return (byte[])data.Clone(); }
			set
			{
				data = (byte[])value.Clone();
				cursor = 0;
				lowNibble = false;
				UpdateRows();
			}
		}
		
		
		public HexEdit()
		{
			InitializeComponent();
			
			// One column header per byte of a row, 0 to F, each 22 pixels wide after the address
			// panel; column 15 starts at 85 + 330 + 10 = 425.
			for (int i = 0; i < 16; i++)
			{
				Label l = new Label();
				
				l.Text = Convert.ToString(i, 16).ToUpper();
				l.Left = pnlAddress.Width + (i * 22) + 10;
				l.Top = 0;
				// Mono draws no text in a label lower than its font's line.
				l.Height = 14;
				l.Width = 22;
				
				pnlHeadline.Controls.Add(l);
				columnHeaders[i] = l;
			}
			SetStyle(ControlStyles.Selectable, true);
		}
		
		/// <summary>
		/// Makes the scroll panel, and with it the address panel and the divider, as high as the
		/// rows, so that the control scrolls over all of them.
		/// </summary>
		void UpdateRows()
		{
			pnlScroll.Height = Math.Max((data.Length / 16 + 1) * RowHeight, ClientSize.Height - pnlScroll.Top);
			// An anchored panel adds nothing to the scroll area by itself.
			AutoScrollMinSize = new Size(0, pnlScroll.Height + pnlScroll.Top);
			pnlAddress.Invalidate();
			pnlScroll.Invalidate();
		}
		
		void pnlAddress_Paint(object sender, PaintEventArgs e)
		{
			for (int row = 0; row * 16 <= data.Length; row++)
				e.Graphics.DrawString((row * 16).ToString("X8"), Font, SystemBrushes.ControlText, 4, row * RowHeight);
		}
		
		void pnlScroll_Paint(object sender, PaintEventArgs e)
		{
			if (Focused)
				e.Graphics.FillRectangle(SystemBrushes.Highlight, columnHeaders[cursor % 16].Left, (cursor / 16) * RowHeight, columnHeaders[0].Width, RowHeight);
			for (int row = 0; row * 16 < data.Length; row++)
			{
				string text = "";
				for (int i = row * 16; i < Math.Min(data.Length, row * 16 + 16); i++)
				{
					e.Graphics.DrawString(data[i].ToString("X2"), Font, SystemBrushes.WindowText, columnHeaders[i % 16].Left, row * RowHeight);
					text += (data[i] >= 0x20 && data[i] < 0x7F) ? (char)data[i] : '.';
				}
				e.Graphics.DrawString(text, Font, SystemBrushes.WindowText, label1.Left, row * RowHeight);
			}
		}
		
		/// <summary>
		/// A click on a byte moves the cursor there; a click behind the last byte adds bytes.
		/// </summary>
		void pnlScroll_MouseDown(object sender, MouseEventArgs e)
		{
			for (int column = 0; column < 16; column++)
			{
				if (e.X >= columnHeaders[column].Left && e.X < columnHeaders[column].Right)
				{
					cursor = Math.Min((e.Y / RowHeight) * 16 + column, data.Length);
					lowNibble = false;
				}
			}
			Focus();
			pnlScroll.Invalidate();
		}
		
		/// <summary>
		/// Hex digits edit the byte at the cursor, high digit first; other keys are ignored.
		/// </summary>
		void HexEdit_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
			if (!Uri.IsHexDigit(e.KeyChar))
				return;
			int digit = Convert.ToInt32(e.KeyChar.ToString(), 16);
			if (cursor == data.Length)
				Array.Resize(ref data, data.Length + 1);
			if (!lowNibble)
				data[cursor] = (byte)((digit << 4) | (data[cursor] & 0x0F));
			else
			{
				data[cursor] = (byte)((data[cursor] & 0xF0) | digit);
				cursor++;
			}
			lowNibble = !lowNibble;
			UpdateRows();
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
		}
		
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
			this.pnlHeadline = new Panel();
			this.pnlScroll = new Panel();
			this.pnlAddress = new Panel();
			this.pnlDivider = new Panel();
			this.label1 = new Label();
			this.label2 = new Label();
			this.pnlHeadline.SuspendLayout();
			this.pnlScroll.SuspendLayout();
			this.SuspendLayout();
			
			// pnlHeadline
			this.pnlHeadline.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlHeadline.BackColor = SystemColors.InactiveCaption;
			this.pnlHeadline.Controls.Add(this.label2);
			this.pnlHeadline.Controls.Add(this.label1);
			this.pnlHeadline.Location = new Point(-1, -1);
			this.pnlHeadline.Name = "pnlHeadline";
			this.pnlHeadline.Size = new Size(643, 14);
			this.pnlHeadline.TabIndex = 0;
			
			// pnlScroll
			this.pnlScroll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlScroll.Controls.Add(this.pnlDivider);
			this.pnlScroll.Controls.Add(this.pnlAddress);
			this.pnlScroll.Location = new Point(-1, 12);
			this.pnlScroll.Name = "pnlScroll";
			this.pnlScroll.Size = new Size(643, 137);
			this.pnlScroll.TabIndex = 1;
			this.pnlScroll.Paint += new PaintEventHandler(this.pnlScroll_Paint);
			this.pnlScroll.MouseDown += new MouseEventHandler(this.pnlScroll_MouseDown);
			
			// pnlAddress
			this.pnlAddress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.pnlAddress.BackColor = SystemColors.InactiveCaption;
			this.pnlAddress.Location = new Point(0, 0);
			this.pnlAddress.Name = "pnlAddress";
			this.pnlAddress.Size = new Size(85, 137);
			this.pnlAddress.TabIndex = 0;
			this.pnlAddress.Paint += new PaintEventHandler(this.pnlAddress_Paint);
			
			// pnlDivider
			this.pnlDivider.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.pnlDivider.BackColor = SystemColors.InactiveCaption;
			this.pnlDivider.Location = new Point(436, 0);
			this.pnlDivider.Name = "pnlDivider";
			this.pnlDivider.Size = new Size(5, 138);
			this.pnlDivider.TabIndex = 1;
			
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new Point(447, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(36, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Binary";
			
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new Point(4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(45, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Address";
			
			// HexEdit
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.pnlScroll);
			this.Controls.Add(this.pnlHeadline);
			this.Name = "HexEdit";
			this.Size = new Size(641, 148);
			this.AutoScroll = true;
			this.KeyPress += new KeyPressEventHandler(this.HexEdit_KeyPress);
			this.pnlHeadline.ResumeLayout(false);
			this.pnlHeadline.PerformLayout();
			this.pnlScroll.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
