// Stand-in for the I/O library's discovery of source pairs: the pairs are the addresses listed in
// the SOURCE_PAIRS environment variable (separated by ';'), or one pair on this machine when it is unset,
// and its dialog that picks one of them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.IOConfig.Resources
{
	public class MercurySourcePairResource
	{
		public string Address;

		public MercurySourcePairResource(string address)
		{
			this.Address = address;
		}

		public override string ToString()
		{
			return Address;
		}
	}

	public static class MercurySourcePairExplorer
	{
		public static List<MercurySourcePairResource> Resources = new List<MercurySourcePairResource>();

		public static void Discover()
		{
			Resources.Clear();
			string pairs = Environment.GetEnvironmentVariable("SOURCE_PAIRS") ?? "localhost";
			foreach(string address in pairs.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries))
				Resources.Add(new MercurySourcePairResource(address.Trim()));
		}
	}

	/// <summary>Picks one of the discovered source pairs, or none.</summary>
	public class MercurySourcePairResourceDialog : Form
	{
		private ListBox pairs_LB;
		private Button ok_btn, cancel_btn;

		public MercurySourcePairResourceDialog()
		{
			InitializeComponent();
			this.pairs_LB.Items.Add("(none)");
			this.pairs_LB.Items.AddRange(MercurySourcePairExplorer.Resources.ToArray());
		}

		public MercurySourcePairResource CurrentMercurySourcePairResource { get; set; }
		public MercurySourcePairResource SelectedMercurySourcePairResource { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.pairs_LB.SelectedIndex = 0;
			for(int i = 1; i < this.pairs_LB.Items.Count && null != CurrentMercurySourcePairResource; i++)
				if(((MercurySourcePairResource)this.pairs_LB.Items[i]).Address == CurrentMercurySourcePairResource.Address)
					this.pairs_LB.SelectedIndex = i;
		}

		private void ok_btn_Click(object sender, EventArgs e)
		{
			SelectedMercurySourcePairResource = this.pairs_LB.SelectedItem as MercurySourcePairResource;
		}

		private void InitializeComponent()
		{
			this.pairs_LB = new ListBox();
			this.ok_btn = new Button();
			this.cancel_btn = new Button();
			this.pairs_LB.Location = new Point(12, 12);
			this.pairs_LB.Size = new Size(236, 95);
			this.ok_btn.DialogResult = DialogResult.OK;
			this.ok_btn.Location = new Point(92, 118);
			this.ok_btn.Text = "OK";
			this.ok_btn.Click += new EventHandler(this.ok_btn_Click);
			this.cancel_btn.DialogResult = DialogResult.Cancel;
			this.cancel_btn.Location = new Point(173, 118);
			this.cancel_btn.Text = "Cancel";
			this.AcceptButton = this.ok_btn;
			this.CancelButton = this.cancel_btn;
			this.ClientSize = new Size(260, 153);
			this.Controls.AddRange(new Control[] {this.pairs_LB, this.ok_btn, this.cancel_btn});
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Source Pair";
		}
	}
}
