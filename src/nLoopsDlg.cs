/*
 * Checks the typed count only when OK is clicked. A whole number of at least 1 sets nLoops and
 * ResultString and closes the dialog with OK. Cancel leaves nLoops at the given count and
 * ResultString at its canceled text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Asks how many passes an "X times" stream makes.</summary>
	public class nLoopsDlg : System.Windows.Forms.Form
	{
		public int nLoops;
		public string ResultString = "Loop count canceled; looping forever.";
		private Label label1;
		private TextBox count_TB;
		private Button ok_btn, cancel_btn;

		public nLoopsDlg(int count)
		{
			InitializeComponent();
			this.nLoops = count;
			this.count_TB.Text = count.ToString();
		}

		// The OK button has no DialogResult, so a refused value keeps the dialog open.
		private void ok_btn_Click(object sender, EventArgs e)
		{
			int n;
			// " 5 " is trimmed to 5; "0", "-3", "2.5" and "abc" are refused.
			if(!int.TryParse(this.count_TB.Text.Trim(), out n) || n < 1)
			{
				MessageBox.Show(this, "Enter a whole number above 0.", "Number of Passes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.count_TB.Focus();
				this.count_TB.SelectAll();
				return;
			}
			this.nLoops = n;
			this.ResultString = "Loop count set to " + n + ".";
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.count_TB = new TextBox();
			this.ok_btn = new Button();
			this.cancel_btn = new Button();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Text = "Number of passes:";
			this.count_TB.Location = new Point(125, 12);
			this.count_TB.Size = new Size(75, 20);
			this.ok_btn.Location = new Point(44, 48);
			this.ok_btn.Text = "OK";
			this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
			this.cancel_btn.DialogResult = DialogResult.Cancel;
			this.cancel_btn.Location = new Point(125, 48);
			this.cancel_btn.Text = "Cancel";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.cancel_btn;
			this.ClientSize = new Size(212, 83);
			this.Controls.AddRange(new Control[] {this.label1, this.count_TB, this.ok_btn, this.cancel_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Loop Count";
		}
	}
}
