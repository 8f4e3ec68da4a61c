using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the range marker values it is given.</summary>
	public class RangeMarker2 : System.Windows.Forms.Form
	{
		private Label text_lbl;
		private Button ok_btn;

		public RangeMarker2(int dynamicSource, int less, int greater)
		{
			InitializeComponent();
			this.text_lbl.Text = "Dynamic source: " + dynamicSource + "\nLess than: " + less + "\nGreater than: " + greater;
		}

		private void InitializeComponent()
		{
			this.text_lbl = new Label();
			this.ok_btn = new Button();
			this.text_lbl.AutoSize = true;
			this.text_lbl.Location = new Point(12, 12);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(117, 70);
			this.ok_btn.Text = "OK";
			this.AcceptButton = this.ok_btn;
			this.ClientSize = new Size(204, 105);
			this.Controls.AddRange(new Control[] {this.text_lbl, this.ok_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Range Marker";
		}
	}
}
