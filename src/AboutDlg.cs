using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the program's name and version.</summary>
	public class AboutDlg : System.Windows.Forms.Form
	{
		private Label text_lbl;
		private Button ok_btn;

		public AboutDlg()
		{
			InitializeComponent();
			this.text_lbl.Text = "Waveform Streaming\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
		}

		private void InitializeComponent()
		{
			this.text_lbl = new Label();
			this.ok_btn = new Button();
			this.text_lbl.AutoSize = true;
			this.text_lbl.Location = new Point(12, 12);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(137, 56);
			this.ok_btn.Text = "OK";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.ok_btn;
			this.ClientSize = new Size(224, 91);
			this.Controls.AddRange(new Control[] {this.text_lbl, this.ok_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
		}
	}
}
