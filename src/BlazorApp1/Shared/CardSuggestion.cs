/*
 * Carries one card name offered by the auto-complete search.
 */
namespace YGOVN2.Shared
{
    public class CardSuggestion
    {
        public string Name { get; set; }
    }
}
