/*
 * Enter and Escape both close this dialog with OK, since its one button is both the accept and the
 * cancel button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows a text with OK: the dialogs that only show values are made of it.</summary>
	public class TextDlg : System.Windows.Forms.Form
	{
		private Label text_lbl;
		private Button ok_btn;

		public TextDlg(string title, string text)
		{
			InitializeComponent();
			this.Text = title;
			this.text_lbl.Text = text;
		}

		private void InitializeComponent()
		{
			this.text_lbl = new Label();
			this.ok_btn = new Button();
			this.text_lbl.AutoSize = true;
			this.text_lbl.Location = new Point(12, 12);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(137, 70);
			this.ok_btn.Text = "OK";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.ok_btn;
			this.ClientSize = new Size(224, 105);
			this.Controls.AddRange(new Control[] {this.text_lbl, this.ok_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
