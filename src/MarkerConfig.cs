/*
 * Edits marker settings on a copy, so the caller's configuration stays as it was until the caller
 * reads getConfig after OK. The constructor fills the four marker lists from the MarkerType values
 * and selects the stored numbers as indices. ok_btn_Click writes every control back into the copy;
 * Cancel leaves the copy as it was loaded.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Agilent.BasebandStudio.N5110A.Resources;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Edits a copy of the marker configuration.</summary>
	public class MarkerConfig : System.Windows.Forms.Form
	{
		private Label label1, label2, label3, label4, label5, label6;
		private ComboBox format_CB, mkr1_CB, mkr2_CB, mkr3_CB, mkr4_CB, alc_CB, altPwr_CB, burst_CB;
		private NumericUpDown offset_NUD;
		private CheckBox alc_chk, altPwr_chk, burst_chk;
		private Button ok_btn, cancel_btn;
		private ComboBox[] m_mkr;
		private MarkerConfiguration m_config;

		public MarkerConfig(MarkerConfiguration config)
		{
			InitializeComponent();
			// Copy gives Mkr its own array, and Mkr is the only array this dialog writes.
			this.m_config = config.Copy();
			this.m_mkr = new ComboBox[] { this.mkr1_CB, this.mkr2_CB, this.mkr3_CB, this.mkr4_CB };
			// A combo index is the marker type's value; "StreamStart" shows as "Stream start".
			for(int i = 0; i < 4; i++)
			{
				foreach(MarkerType t in Enum.GetValues(typeof(MarkerType)))
					this.m_mkr[i].Items.Add(Regex.Replace(t.ToString(), "\\B[A-Z]", m => " " + m.Value.ToLower()));
				// A stored value outside 0 to 2 throws ArgumentOutOfRangeException, as does an
				// SFormat outside 0 to 3 below.
				this.m_mkr[i].SelectedIndex = this.m_config.Mkr[i];
			}
			this.format_CB.SelectedIndex = this.m_config.SFormat;
			// The limits set in InitializeComponent cover every int, so any stored offset fits,
			// and so does the cast back in ok_btn_Click.
			this.offset_NUD.Value = this.m_config.Offset;
			this.alc_chk.Checked = this.m_config.IsAlcHold;
			// Indices 0 to 3 stand for markers 1 to 4; the marker is kept even while its box is
			// unchecked.
			this.alc_CB.SelectedIndex = this.m_config.AlcHoldMarker;
			this.altPwr_chk.Checked = this.m_config.IsAlternatePower;
			this.altPwr_CB.SelectedIndex = this.m_config.AlternatePowerMarker;
			this.burst_chk.Checked = this.m_config.IsRfBurst;
			this.burst_CB.SelectedIndex = this.m_config.RfBurstMarker;
		}

		public MarkerConfiguration getConfig
		{
			get { return this.m_config; }
		}

		private void ok_btn_Click(object sender, EventArgs e)
		{
			for(int i = 0; i < 4; i++)
				this.m_config.Mkr[i] = this.m_mkr[i].SelectedIndex;
			this.m_config.SFormat = this.format_CB.SelectedIndex;
			this.m_config.Offset = (int)this.offset_NUD.Value;
			this.m_config.IsAlcHold = this.alc_chk.Checked;
			this.m_config.AlcHoldMarker = this.alc_CB.SelectedIndex;
			this.m_config.IsAlternatePower = this.altPwr_chk.Checked;
			this.m_config.AlternatePowerMarker = this.altPwr_CB.SelectedIndex;
			this.m_config.IsRfBurst = this.burst_chk.Checked;
			this.m_config.RfBurstMarker = this.burst_CB.SelectedIndex;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.format_CB = new ComboBox();
			this.label2 = new Label();
			this.mkr1_CB = new ComboBox();
			this.label3 = new Label();
			this.mkr2_CB = new ComboBox();
			this.label4 = new Label();
			this.mkr3_CB = new ComboBox();
			this.label5 = new Label();
			this.mkr4_CB = new ComboBox();
			this.label6 = new Label();
			this.offset_NUD = new NumericUpDown();
			this.alc_chk = new CheckBox();
			this.alc_CB = new ComboBox();
			this.altPwr_chk = new CheckBox();
			this.altPwr_CB = new ComboBox();
			this.burst_chk = new CheckBox();
			this.burst_CB = new ComboBox();
			this.ok_btn = new Button();
			this.cancel_btn = new Button();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Text = "Sample format:";
			this.format_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.format_CB.Items.AddRange(new object[] {"16-bit I/Q, no markers", "15-bit I/Q, markers 1-2", "14-bit I/Q, markers 1-2", "14-bit I/Q, markers 1-4"});
			this.format_CB.Location = new Point(130, 12);
			this.format_CB.Size = new Size(180, 21);
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 48);
			this.label2.Text = "Marker 1:";
			this.mkr1_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.mkr1_CB.Location = new Point(130, 45);
			this.mkr1_CB.Size = new Size(130, 21);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 75);
			this.label3.Text = "Marker 2:";
			this.mkr2_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.mkr2_CB.Location = new Point(130, 72);
			this.mkr2_CB.Size = new Size(130, 21);
			this.label4.AutoSize = true;
			this.label4.Location = new Point(12, 102);
			this.label4.Text = "Marker 3:";
			this.mkr3_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.mkr3_CB.Location = new Point(130, 99);
			this.mkr3_CB.Size = new Size(130, 21);
			this.label5.AutoSize = true;
			this.label5.Location = new Point(12, 129);
			this.label5.Text = "Marker 4:";
			this.mkr4_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.mkr4_CB.Location = new Point(130, 126);
			this.mkr4_CB.Size = new Size(130, 21);
			this.label6.AutoSize = true;
			this.label6.Location = new Point(12, 162);
			this.label6.Text = "Offset (samples):";
			this.offset_NUD.Location = new Point(130, 159);
			this.offset_NUD.Maximum = int.MaxValue;
			this.offset_NUD.Minimum = int.MinValue;
			this.offset_NUD.Size = new Size(130, 20);
			this.alc_chk.AutoSize = true;
			this.alc_chk.Location = new Point(12, 194);
			this.alc_chk.Text = "ALC hold";
			this.alc_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.alc_CB.Items.AddRange(new object[] {"Marker 1", "Marker 2", "Marker 3", "Marker 4"});
			this.alc_CB.Location = new Point(130, 192);
			this.alc_CB.Size = new Size(130, 21);
			this.altPwr_chk.AutoSize = true;
			this.altPwr_chk.Location = new Point(12, 221);
			this.altPwr_chk.Text = "Alternate power";
			this.altPwr_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.altPwr_CB.Items.AddRange(new object[] {"Marker 1", "Marker 2", "Marker 3", "Marker 4"});
			this.altPwr_CB.Location = new Point(130, 219);
			this.altPwr_CB.Size = new Size(130, 21);
			this.burst_chk.AutoSize = true;
			this.burst_chk.Location = new Point(12, 248);
			this.burst_chk.Text = "RF burst";
			this.burst_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.burst_CB.Items.AddRange(new object[] {"Marker 1", "Marker 2", "Marker 3", "Marker 4"});
			this.burst_CB.Location = new Point(130, 246);
			this.burst_CB.Size = new Size(130, 21);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(154, 284);
			this.ok_btn.Text = "OK";
			this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
			this.cancel_btn.DialogResult = DialogResult.Cancel;
			this.cancel_btn.Location = new Point(235, 284);
			this.cancel_btn.Text = "Cancel";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.cancel_btn;
			this.ClientSize = new Size(322, 319);
			this.Controls.AddRange(new Control[] {this.label1, this.format_CB, this.label2, this.mkr1_CB, this.label3, this.mkr2_CB, this.label4, this.mkr3_CB, this.label5, this.mkr4_CB, this.label6, this.offset_NUD, this.alc_chk, this.alc_CB, this.altPwr_chk, this.altPwr_CB, this.burst_chk, this.burst_CB, this.ok_btn, this.cancel_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Marker Configuration";
		}
	}
}
