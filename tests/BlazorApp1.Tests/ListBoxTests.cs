/*
 * Stores two boxes and checks that the grid lists the newer one first, with its name, description,
 * box type, game and served image URL.
 */
using Bunit;

namespace BlazorApp1.Tests
{
    public class ListBoxTests : ManageBoxTestBase
    {
        [Fact]
        public async Task Lists_the_stored_boxes_newest_first_with_type_game_and_image()
        {
            await StoreBox("Older", "1:1");
            var newer = await StoreBox("Newer", "2:2");

            var cut = RenderPage();

            var rows = cut.FindAll("tr.rz-data-row");
            Assert.Equal(2, rows.Count);
            var cells = rows[0].QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
            // The first cell is skipped. StoreBox gives each box the description "name text", box
            // type 2 (Structure Deck) and game 1 (TCG).
            Assert.Equal(["Newer", "Newer text", "Structure Deck", "Yu-Gi-Oh! TCG"], cells.Skip(1).Take(4));
            // Stored images are served under /box-images, so the src joins that path and the
            // stored file name.
            Assert.Equal("/box-images/" + newer.Image, rows[0].QuerySelector("td:last-child img").GetAttribute("src"));
            Assert.Contains("Older", rows[1].TextContent);
        }
    }
}
