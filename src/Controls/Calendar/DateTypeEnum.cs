/*
 * Three date types for the calendar controls: Normal, Month and Year.
 */
namespace BelroVio.Controls.Calendar
{
    public enum DateTypeEnum
	{
        Normal,
		Month,
		Year
    }
}
