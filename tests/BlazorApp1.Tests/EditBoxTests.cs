/*
 * Edits a stored box through the page and checks both what is saved and what the page shows when
 * the box is opened again. It also checks that a card dialog closed without submitting starts
 * empty when it is reopened.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.EntityFrameworkCore;

namespace BlazorApp1.Tests
{
    public class EditBoxTests : ManageBoxTestBase
    {
        [Fact]
        public async Task Edits_a_box_and_shows_what_was_saved_when_opened_again()
        {
            var stored = await StoreBox("Duelist Pack", "4:3;1:1;3:2");
            var cut = RenderPage();

            await Click(cut, "button", "Chỉnh sửa");
            // Tiles appear in name order, not in the stored order 4, 1, 3.
            Assert.Equal(["Dark Magician X 1", "Dark Magician Girl X 2", "Pot of Greed X 3"], Tiles(cut));
            await Click(cut, "button", "Copy tất cả tên lá bài");
            // The copy button writes each tile's name, followed by CRLF, to the clipboard through
            // JS.
            Assert.Equal("Dark Magician\r\nDark Magician Girl\r\nPot of Greed\r\n", JSInterop.Invocations["navigator.clipboard.writeText"].Single().Arguments[0]);

            await Click(cut, "button", "Add New Card");
            await AddCard(cut, "Mirror Force", 4);
            // Index 2 is Pot of Greed here, which is why the saved string below no longer holds id
            // 4.
            await cut.InvokeAsync(() => cut.FindAll(".col-10 .col-1 button")[2].ClickAsync(new MouseEventArgs()));
            await cut.InvokeAsync(() => cut.FindAll(".col-2 input.form-control")[0].ChangeAsync(new() { Value = "Duelist Pack 2" }));
            await Pick(cut, "Yu-Gi-Oh! Rush Duel");
            await Pick(cut, "Booster Pack");
            await cut.InvokeAsync(() => cut.Find(".modal-window form").SubmitAsync());

            using (var db = Store())
            {
                var box = await db.Boxes.SingleAsync();
                // Mirror Force is seed id 5, saved with quantity 4. Game 3 is Rush Duel and box
                // type 1 is Booster Pack. With no new upload, the image name is unchanged.
                Assert.Equal(("Duelist Pack 2", 3, 1, "1:1;3:2;5:4", stored.Image), (box.Name, box.GameplayTypeId, box.BoxTypeId, box.CardStringOnly, box.Image));
            }
            Assert.Single(Invoked("AddingSuccess"));
            cut.WaitForAssertion(() => Assert.Contains("Duelist Pack 2", cut.Find("tr.rz-data-row").TextContent));

            await Click(cut, "button", "Chỉnh sửa");
            // Reopening shows the saved cards and name, not the state from before the save.
            Assert.Equal(["Dark Magician X 1", "Dark Magician Girl X 2", "Mirror Force X 4"], Tiles(cut));
            Assert.Equal("Duelist Pack 2", cut.FindAll(".col-2 input.form-control")[0].GetAttribute("value"));
        }

        [Fact]
        public async Task A_reopened_card_dialog_forgets_the_quantity_typed_before_it_was_closed()
        {
            await StoreBox("Duelist Pack", "1:1");
            var cut = RenderPage();
            await Click(cut, "button", "Chỉnh sửa");

            await Click(cut, "button", "Add New Card");
            await cut.InvokeAsync(() => cut.FindAll("input[role=combobox]").Last().ChangeAsync(new() { Value = "Pot of Greed" }));
            await cut.InvokeAsync(() => cut.FindAll("input[type=number]").Last().ChangeAsync(new() { Value = "2" }));
            // The dialog is closed after a name and a quantity were entered but never submitted.
            await cut.InvokeAsync(() => cut.FindAll(".modal-close").Last().ClickAsync(new MouseEventArgs()));
            await Click(cut, "button", "Add New Card");
            // Submitting the reopened dialog untouched must be refused as empty, which shows
            // nothing was carried over from the closed dialog.
            await cut.InvokeAsync(() => cut.FindAll(".modal-window form").Last().SubmitAsync());

            Assert.Single(Invoked("AddCardEmpty"));
            Assert.Equal(["Dark Magician X 1"], Tiles(cut));
        }
    }
}
