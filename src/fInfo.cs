using System.IO;
using System.Windows.Forms;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>
	/// Chooses a file through the open or save dialog and keeps the last one chosen.
	/// </summary>
	public class fInfo
	{
		public string Filter;
		public FileInfo Info;

		public bool SelectFile(bool save)
		{
			FileDialog dlg = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
			dlg.Filter = this.Filter;
			if(DialogResult.OK != dlg.ShowDialog())
				return false;
			this.Info = new FileInfo(dlg.FileName);
			return true;
		}
	}
}
