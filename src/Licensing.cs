/*
 * Takes the instrument from a Streaming object once, at construction; with none, the key box and
 * Install stay disabled and the status says so. Install sends the trimmed key, warns if the
 * instrument refuses it, and then asks the instrument again for the status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BasebandStudio.N5110A.Resources;
using Agilent.BasebandStudio.Resources;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows whether the configured instrument holds a streaming license, and installs a key on it.</summary>
	public class Licensing : System.Windows.Forms.Form
	{
		private Label status_lbl, label1;
		private TextBox key_TB;
		private Button install_btn, close_btn;
		private HardDiscStreamerResource m_hw;

		public Licensing(Streaming stream)
		{
			InitializeComponent();
			this.m_hw = stream.HwConfig;
			this.key_TB.Enabled = null != this.m_hw;
			this.install_btn.Enabled = null != this.m_hw;
			ShowStatus();
		}

		// The answer comes from the instrument each time; nothing is kept here.
		private void ShowStatus()
		{
			if(null == this.m_hw)
				this.status_lbl.Text = "No instrument is configured. Select a hardware configuration first.";
			else
				this.status_lbl.Text = "The instrument at " + this.m_hw.MercurySourcePair.Address
					+ (this.m_hw.HasLicense ? " holds" : " does not hold") + " a streaming license.";
		}

		private void install_btn_Click(object sender, EventArgs e)
		{
			// m_hw is set here, since Install is disabled without it; an empty key is still sent.
			if(!this.m_hw.InstallLicense(this.key_TB.Text.Trim()))
				MessageBox.Show(this, "The instrument refused the key.", "License", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ShowStatus();
		}

		private void InitializeComponent()
		{
			this.status_lbl = new Label();
			this.label1 = new Label();
			this.key_TB = new TextBox();
			this.install_btn = new Button();
			this.close_btn = new Button();
			this.status_lbl.Location = new Point(12, 12);
			this.status_lbl.Size = new Size(296, 40);
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 65);
			this.label1.Text = "License key:";
			this.key_TB.Location = new Point(90, 62);
			this.key_TB.Size = new Size(137, 20);
			this.install_btn.Location = new Point(233, 60);
			this.install_btn.Text = "Install";
			this.install_btn.Click += new EventHandler(this.install_btn_Click);
			this.close_btn.DialogResult = DialogResult.Cancel;
			this.close_btn.Location = new Point(233, 98);
			this.close_btn.Text = "Close";
			this.AcceptButton = this.install_btn;
			this.CancelButton = this.close_btn;
			this.ClientSize = new Size(320, 133);
			this.Controls.AddRange(new Control[] {this.status_lbl, this.label1, this.key_TB, this.install_btn, this.close_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "License";
		}
	}
}
