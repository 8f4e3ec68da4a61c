/*
 * Holds three trigger polarities in public fields that a caller reads after the dialog closes. The
 * constructor shows the given values in the drop-down lists, and only the OK button copies the
 * selections back, so after Cancel the fields still hold the values passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.BasebandStudio.N5110A.Resources;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Chooses the polarity of the start trigger and of the underflow and ready outputs.</summary>
	public class AdvConfig : System.Windows.Forms.Form
	{
		public TriggerPolarity m_start, m_ready, m_under;
		private Label label1, label2, label3;
		private ComboBox start_CB, under_CB, ready_CB;
		private Button ok_btn, cancel_btn;

		public AdvConfig(TriggerPolarity start, TriggerPolarity underflow, TriggerPolarity ready)
		{
			InitializeComponent();
			this.m_start = start;
			this.m_under = underflow;
			this.m_ready = ready;
			// The combo index is the enum value: 0 Positive, 1 Negative.
			this.start_CB.SelectedIndex = (int)start;
			this.under_CB.SelectedIndex = (int)underflow;
			this.ready_CB.SelectedIndex = (int)ready;
		}

		/// <summary>
		/// Runs on OK only; the button's DialogResult then closes the form with OK.
		/// </summary>
		private void ok_btn_Click(object sender, EventArgs e)
		{
			this.m_start = (TriggerPolarity)this.start_CB.SelectedIndex;
			this.m_under = (TriggerPolarity)this.under_CB.SelectedIndex;
			this.m_ready = (TriggerPolarity)this.ready_CB.SelectedIndex;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.start_CB = new ComboBox();
			this.label2 = new Label();
			this.under_CB = new ComboBox();
			this.label3 = new Label();
			this.ready_CB = new ComboBox();
			this.ok_btn = new Button();
			this.cancel_btn = new Button();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 15);
			this.label1.Text = "Start trigger:";
			this.start_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.start_CB.Items.AddRange(new object[] {"Positive", "Negative"});
			this.start_CB.Location = new Point(125, 12);
			this.start_CB.Size = new Size(100, 21);
			this.label2.AutoSize = true;
			this.label2.Location = new Point(12, 42);
			this.label2.Text = "Underflow output:";
			this.under_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.under_CB.Items.AddRange(new object[] {"Positive", "Negative"});
			this.under_CB.Location = new Point(125, 39);
			this.under_CB.Size = new Size(100, 21);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(12, 69);
			this.label3.Text = "Ready output:";
			this.ready_CB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ready_CB.Items.AddRange(new object[] {"Positive", "Negative"});
			this.ready_CB.Location = new Point(125, 66);
			this.ready_CB.Size = new Size(100, 21);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(69, 104);
			this.ok_btn.Text = "OK";
			this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
			this.cancel_btn.DialogResult = DialogResult.Cancel;
			this.cancel_btn.Location = new Point(150, 104);
			this.cancel_btn.Text = "Cancel";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.cancel_btn;
			this.ClientSize = new Size(237, 139);
			this.Controls.AddRange(new Control[] {this.label1, this.start_CB, this.label2, this.under_CB, this.label3, this.ready_CB, this.ok_btn, this.cancel_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Trigger Polarity";
		}
	}
}
