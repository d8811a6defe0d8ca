/*
 * Holds a width percentage, a height percentage and a Xamarin.Forms color.
 */
namespace BelroVio.Controls.Calendar
{
	using Xamarin.Forms;

	public struct Pattern
	{
		public float WidthPercent;
		public float HightPercent;
		public Color Color;
	}
}
