/*
 * Declares name searches for the auto-complete, one over standard cards and one over rush cards.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ICardSuggestionService
    {
        Task<List<CardSuggestion>> SearchCardSuggestion(string filter);
        Task<List<CardSuggestion>> SearchRushCardSuggestion(string filter);
    }
}
