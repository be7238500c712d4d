/*
 * Drives the Box Setting page through creating a box and checks the parse of CardStringOnly on its
 * own. It also checks that a rush-duel game searches and resolves rush cards, and that an empty
 * card pick and a box without cards are refused. Results are read from the rendered markup, from
 * the store, and from the recorded JS calls that carry the page's messages.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.EntityFrameworkCore;
using Radzen;
using Radzen.Blazor;
using YGOVN2.Shared;

namespace BlazorApp1.Tests
{
    public class CreateBoxTests : ManageBoxTestBase
    {
        [Fact]
        public async Task Creates_a_box_with_its_image_fields_and_cards()
        {
            var cut = RenderPage();
            Assert.Contains("There is no item.", cut.Markup);

            await Click(cut, "button", "Create new Item");
            await cut.InvokeAsync(() => cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary([7, 7, 7], "box.png", null, "image/png")));
            // The three bytes 7, 7, 7 encode in base64 as "BwcH", so the preview must be a data
            // URL of the upload itself.
            cut.WaitForAssertion(() => Assert.Equal("data:image/png;base64,BwcH", cut.Find(".col-2 img").GetAttribute("src").Trim()));
            await cut.InvokeAsync(() => cut.FindAll(".col-2 input.form-control")[0].ChangeAsync(new() { Value = "Duelist Pack" }));
            await cut.InvokeAsync(() => cut.FindAll(".col-2 input.form-control")[1].ChangeAsync(new() { Value = "Two classics" }));
            // OCG and Starter Deck have seed ids 2 and 3, which the stored row is checked against
            // below.
            await Pick(cut, "Yu-Gi-Oh! OCG");
            await Pick(cut, "Starter Deck");
            // The second name differs from the seeded Mirror Force in case and spacing, yet the
            // expected tile shows the stored name.
            foreach (var (name, quantity) in new[] { ("Pot of Greed", 3), ("mirror  force ", 1), ("Dark Magician", 2) })
            {
                await Click(cut, "button", "Add New Card");
                await AddCard(cut, name, quantity);
            }
            Assert.Equal(["Pot of Greed X 3", "Mirror Force X 1", "Dark Magician X 2"], Tiles(cut));
            // Index 1 is the second tile, so this removes Mirror Force.
            await cut.InvokeAsync(() => cut.FindAll(".col-10 .col-1 button")[1].ClickAsync(new()));
            Assert.Equal(["Pot of Greed X 3", "Dark Magician X 2"], Tiles(cut));

            await cut.InvokeAsync(() => cut.Find(".modal-window form").SubmitAsync());

            using var db = Store();
            var box = await db.Boxes.SingleAsync();
            // Pot of Greed is seed id 4 and Dark Magician is id 1, so the remaining tiles store as
            // "4:3;1:2" in tile order.
            Assert.Equal(("Duelist Pack", "Two classics", 2, 3, "4:3;1:2"), (box.Name, box.Description, box.GameplayTypeId, box.BoxTypeId, box.CardStringOnly));
            // The image file named by the stored Image holds exactly the uploaded bytes.
            Assert.Equal([7, 7, 7], File.ReadAllBytes(Path.Combine(ImageFolder, box.Image)));
            cut.WaitForAssertion(() => Assert.Contains("Duelist Pack", cut.Find("tr.rz-data-row").TextContent));
            Assert.Empty(cut.FindAll(".modal-window"));
            // Loose JS interop records the page's message calls, so exactly one success and no
            // failure are expected.
            Assert.Single(Invoked("AddingSuccess"));
            Assert.Empty(Invoked("SomethingWentWrong"));
        }

        [Fact]
        public void CardStringOnly_is_read_back_as_CardList_and_Quantity_in_order()
        {
            // Each entry separated by ';' splits at ':' into an id and a quantity, and entry order
            // is kept.
            var box = new Box { CardStringOnly = "12:3;40:1;7:2" };

            Assert.Equal([12, 40, 7], box.CardList);
            Assert.Equal([3, 1, 2], box.Quantity);
        }

        [Fact]
        public async Task A_rush_duel_game_searches_and_looks_up_rush_duel_cards()
        {
            var cut = RenderPage();
            await Click(cut, "button", "Create new Item");
            // Picking the rush-duel game switches both the search and the lookup to rush cards.
            await Pick(cut, "Yu-Gi-Oh! Rush Duel");
            await Click(cut, "button", "Add New Card");

            var search = cut.FindComponent<RadzenAutoComplete>();
            await cut.InvokeAsync(() => search.Instance.LoadData.InvokeAsync(new LoadDataArgs { Filter = "magician" }));
            // The standard Dark Magician and Dark Magician Girl also match "magician" but are left
            // out.
            Assert.Equal(["Dark Magician", "Sevens Road Magician"], cut.Instance.suggestion.Select(s => s.Name));

            await AddCard(cut, "Dark Magician", 1);
            // Seed id 9 is the rush Dark Magician; the standard card with that name has id 1.
            Assert.Equal(9, cut.Instance.NewListCard.Single().CardId);
        }

        [Fact]
        public async Task No_card_chosen_and_a_box_without_cards_are_refused()
        {
            var cut = RenderPage();
            await Click(cut, "button", "Create new Item");
            await cut.InvokeAsync(() => cut.FindAll(".col-2 input.form-control")[0].ChangeAsync(new() { Value = "Empty" }));
            await Click(cut, "button", "Add New Card");

            // A blank name with no quantity is refused with AddCardEmpty, and no card is added.
            await AddCard(cut, " ", null);
            Assert.Single(Invoked("AddCardEmpty"));
            Assert.Empty(cut.Instance.NewListCard);

            // Submitting a box with no cards is refused with BoxIsMissing, and nothing is stored.
            await cut.InvokeAsync(() => cut.Find(".modal-window form").SubmitAsync());
            Assert.Single(Invoked("BoxIsMissing"));
            using var db = Store();
            Assert.Empty(db.Boxes);
        }
    }
}
