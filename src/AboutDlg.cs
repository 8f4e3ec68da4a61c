using System.Reflection;

namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the program's name and version.</summary>
	public class AboutDlg : TextDlg
	{
		public AboutDlg() : base("About", "Waveform Streaming\nVersion " + Assembly.GetExecutingAssembly().GetName().Version)
		{
		}
	}
}
