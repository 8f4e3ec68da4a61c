/*
 * A borderless splash window: OnStatusUpdate shows progress text under the title, and
 * HandleMainFormLoaded hides the window once the main form has loaded.
 */
namespace Agilent.BasebandStudio.N5110A
{
	public class SplashForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label title_lbl;
		private System.Windows.Forms.Label status_lbl;

		public SplashForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.title_lbl = new System.Windows.Forms.Label();
			this.status_lbl = new System.Windows.Forms.Label();
			this.title_lbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.title_lbl.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 16F, System.Drawing.FontStyle.Bold);
			this.title_lbl.Text = "Waveform Streaming";
			this.title_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.status_lbl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.status_lbl.Height = 40;
			this.status_lbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(360, 120);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.title_lbl, this.status_lbl});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		// The labels fill the form and are painted here, as no message loop runs before the main window.
		public void OnStatusUpdate(string status)
		{
			this.status_lbl.Text = status;
			this.title_lbl.Refresh();
			this.status_lbl.Refresh();
		}

		// Hidden, not closed: later status events still reach this form.
		public void HandleMainFormLoaded(object sender, System.EventArgs e)
		{
			this.Hide();
		}
	}
}
