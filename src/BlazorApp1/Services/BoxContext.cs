/*
 * Defines the Entity Framework model of boxes, cards, gameplay types and box types, and seeds
 * three games, three box types and ten cards that EnsureCreated writes into a new store. Services
 * open short-lived instances of it through a context factory, and they filter cards by the IsRush
 * shadow column.
 */
using Microsoft.EntityFrameworkCore;
using YGOVN2.Shared;
using YGOVN2.Shared.Extension;

namespace InterfaceService.Services
{
    /// <summary>
    /// The store of boxes, cards, games and box types (SQLite stands in for the site's database server).
    /// Rush-duel cards are kept beside the standard ones and told apart by the shadow property IsRush.
    /// </summary>
    public class BoxContext : DbContext
    {
        /// <summary>
        /// This is the column name that the services pass to EF.Property, because Card has no
        /// member of its own for it.
        /// </summary>
        public const string IsRush = nameof(IsRush);

        public BoxContext(DbContextOptions<BoxContext> options) : base(options)
        {
        }

        public DbSet<Box> Boxes => Set<Box>();
        public DbSet<Card> Cards => Set<Card>();
        public DbSet<GameplayType> GameplayTypes => Set<GameplayType>();
        public DbSet<BoxType> BoxTypes => Set<BoxType>();

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // These members carry page-only data (upload bytes, content type and parsed card
            // lists) and get no columns. A box's card list is stored only as CardStringOnly.
            modelBuilder.Entity<Box>().Ignore(b => b.ImageData).Ignore(b => b.ContentType).Ignore(b => b.CardListString).Ignore(b => b.CardListInt);
            var card = modelBuilder.Entity<Card>();
            card.Ignore(c => c.Quantity).Ignore(c => c.ByteArray).Ignore(c => c.ContentType);
            // Standard and rush cards share names such as Dark Magician, so the lookups filter on
            // this flag as well as on the name.
            card.Property<bool>(IsRush);

            modelBuilder.Entity<GameplayType>().HasData(
                new GameplayType { Id = 1, Name = "Yu-Gi-Oh! TCG", Slug = "yu-gi-oh-tcg" },
                new GameplayType { Id = 2, Name = "Yu-Gi-Oh! OCG", Slug = "yu-gi-oh-ocg" },
                new GameplayType { Id = 3, Name = "Yu-Gi-Oh! Rush Duel", Slug = "yu-gi-oh-rush-duel" });
            modelBuilder.Entity<BoxType>().HasData(
                new BoxType { Id = 1, Name = "Booster Pack" },
                new BoxType { Id = 2, Name = "Structure Deck" },
                new BoxType { Id = 3, Name = "Starter Deck" });
            var cards = new[]
            {
                ("Dark Magician", false), ("Blue-Eyes White Dragon", false), ("Dark Magician Girl", false),
                ("Pot of Greed", false), ("Mirror Force", false), ("Ash Blossom & Joyous Spring", false),
                ("Sevens Road Magician", true), ("Blue-Eyes White Dragon", true), ("Dark Magician", true),
                ("Royal Rebel's Heavy Metal", true)
            };
            // Anonymous objects let the seed set the shadow IsRush value. Ids follow array order
            // from 1, so Pot of Greed is 4, Mirror Force is 5 and the rush Dark Magician is 9.
            card.HasData(cards.Select((c, i) => new
            {
                CardId = i + 1,
                Name = c.Item1,
                Image = "blank.png",
                Card_Image_Url = ImageExtension.GetCDNLink("blank.png"),
                IsRush = c.Item2
            }));
        }
    }
}
