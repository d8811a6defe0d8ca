/*
 * Two kinds of suggestion: Event and Restaurant.
 */
namespace BelroVio.Models
{
    public enum SuggestionType
    {
        Event, Restaurant
    }
}
