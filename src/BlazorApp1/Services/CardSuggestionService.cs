/*
 * Supplies the auto-complete's card names, searching only standard or only rush cards, through a
 * fresh context for each call.
 */
using Microsoft.EntityFrameworkCore;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class CardSuggestionService : ICardSuggestionService
    {
        private readonly IDbContextFactory<BoxContext> _contextFactory;

        public CardSuggestionService(IDbContextFactory<BoxContext> contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public Task<List<CardSuggestion>> SearchCardSuggestion(string filter) => Search(filter, false);

        public Task<List<CardSuggestion>> SearchRushCardSuggestion(string filter) => Search(filter, true);

        /// <summary>The names of the cards that contain the filter, ignoring case.</summary>
        private async Task<List<CardSuggestion>> Search(string filter, bool rush)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            // LIKE with % on both sides matches the filter anywhere in the name, and SQLite
            // compares ASCII letters without regard to case. Among rush cards, "magician" gives
            // Dark Magician and then Sevens Road Magician, in name order.
            return await db.Cards
                .Where(c => EF.Property<bool>(c, BoxContext.IsRush) == rush && EF.Functions.Like(c.Name, "%" + filter + "%"))
                .OrderBy(c => c.Name)
                .Select(c => new CardSuggestion { Name = c.Name })
                .ToListAsync();
        }
    }
}
