/*
 * Looks up cards for the Box Setting page, each call through its own context. It finds one card by
 * name among either standard or rush cards, or the cards whose ids a box's CardStringOnly lists.
 */
using Microsoft.EntityFrameworkCore;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class CardService : ICardService
    {
        private readonly IDbContextFactory<BoxContext> _contextFactory;

        public CardService(IDbContextFactory<BoxContext> contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public Task<Card> GetSingleCard(string name) => GetCard(name, false);

        public Task<Card> GetSingleRushCard(string name) => GetCard(name, true);

        public async Task<List<Card>> GetCardByBoxId(int boxId)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            var box = await db.Boxes.SingleAsync(b => b.Id == boxId);
            // SingleAsync throws for an unknown box id. CardList parses CardStringOnly, so
            // "4:3;1:1" gives [4, 1].
            var ids = box.CardList;
            // Each matching card comes back once, in the store's order rather than CardList's,
            // with Quantity left at zero.
            return await db.Cards.Where(c => ids.Contains(c.CardId)).ToListAsync();
        }

        /// <summary>The card of that name, ignoring case; an empty card (id 0) when there is none.</summary>
        private async Task<Card> GetCard(string name, bool rush)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            // Both sides are lowered, so "pot of greed" finds Pot of Greed. The IsRush test picks
            // between same-named cards.
            return await db.Cards.FirstOrDefaultAsync(c => EF.Property<bool>(c, BoxContext.IsRush) == rush && c.Name.ToLower() == name.ToLower())
                ?? new Card();
        }
    }
}
