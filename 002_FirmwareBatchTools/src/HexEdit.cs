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
				l.Height = 12;
				l.Width = 22;
				
				pnlHeadline.Controls.Add(l);
			}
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
			
			// pnlAddress
			this.pnlAddress.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.pnlAddress.BackColor = SystemColors.InactiveCaption;
			this.pnlAddress.Location = new Point(0, 0);
			this.pnlAddress.Name = "pnlAddress";
			this.pnlAddress.Size = new Size(85, 137);
			this.pnlAddress.TabIndex = 0;
			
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
			this.pnlHeadline.ResumeLayout(false);
			this.pnlHeadline.PerformLayout();
			this.pnlScroll.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
