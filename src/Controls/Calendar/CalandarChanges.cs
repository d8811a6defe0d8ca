/*
 * Bit flags for calendar changes; All combines MaxMin, StartDate and StartDay into 7.
 */
namespace BelroVio.Controls.Calendar
{
	using System;

	[Flags]
	public enum CalandarChanges
	{
		MaxMin = 1,
		StartDate = 2,
		StartDay = 4,
		All = MaxMin | StartDate | StartDay
	}
}
