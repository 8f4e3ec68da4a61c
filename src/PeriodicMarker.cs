using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the three periodic marker values it is given.</summary>
	public class PeriodicMarker : System.Windows.Forms.Form
	{
		private Label text_lbl;
		private Button ok_btn;

		public PeriodicMarker(int a, int b, int c)
		{
			InitializeComponent();
			this.text_lbl.Text = "Periodic marker values: " + a + ", " + b + ", " + c;
		}

		private void InitializeComponent()
		{
			this.text_lbl = new Label();
			this.ok_btn = new Button();
			this.text_lbl.AutoSize = true;
			this.text_lbl.Location = new Point(12, 12);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(137, 44);
			this.ok_btn.Text = "OK";
			this.AcceptButton = this.ok_btn;
			this.ClientSize = new Size(224, 79);
			this.Controls.AddRange(new Control[] {this.text_lbl, this.ok_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Periodic Marker";
		}
	}
}
