namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the three periodic marker values it is given.</summary>
	public class PeriodicMarker : TextDlg
	{
		public PeriodicMarker(int a, int b, int c) : base("Periodic Marker", "Periodic marker values: " + a + ", " + b + ", " + c)
		{
		}
	}
}
