namespace Agilent.BasebandStudio.N5110A
{
	/// <summary>Shows the range marker values it is given.</summary>
	public class RangeMarker2 : TextDlg
	{
		public RangeMarker2(int dynamicSource, int less, int greater)
			: base("Range Marker", "Dynamic source: " + dynamicSource + "\nLess than: " + less + "\nGreater than: " + greater)
		{
		}
	}
}
