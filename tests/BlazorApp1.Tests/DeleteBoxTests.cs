/*
 * Checks that a user is offered deletion only when holding the Administrator role, and that a
 * delete removes exactly the chosen box from the store and from the grid.
 */
using Bunit;
using Microsoft.EntityFrameworkCore;

namespace BlazorApp1.Tests
{
    public class DeleteBoxTests : ManageBoxTestBase
    {
        [Fact]
        public async Task An_administrator_deletes_one_box_and_the_others_stay()
        {
            // The base signs in with no role, so the role has to be granted before rendering.
            Authorization.SetRoles("Administrator");
            await StoreBox("Older", "2:1;4:3");
            var newer = await StoreBox("Newer", "1:1");
            var cut = RenderPage();

            // The grid lists the newest box first, so the last delete button belongs to the older
            // box.
            await Click(cut, "button", "Xóa");
            Assert.Equal("Older", cut.FindAll(".modal-window input.form-control")[0].GetAttribute("value"));
            // "2:1;4:3" shows as Blue-Eyes White Dragon once and Pot of Greed three times.
            Assert.Equal(["Blue-Eyes White Dragon X 1", "Pot of Greed X 3"], Tiles(cut));
            await cut.InvokeAsync(() => cut.Find(".modal-window form").SubmitAsync());

            using var db = Store();
            Assert.Equal(newer.Id, (await db.Boxes.SingleAsync()).Id);
            cut.WaitForAssertion(() => Assert.Equal(["Newer"], cut.FindAll("tr.rz-data-row td:nth-child(2)").Select(c => c.TextContent.Trim())));
            Assert.Empty(cut.FindAll(".modal-window"));
            // A successful delete is reported with the same message as an add.
            Assert.Single(Invoked("AddingSuccess"));
        }

        [Fact]
        public async Task A_user_without_the_administrator_role_is_offered_no_delete()
        {
            await StoreBox("Box", "1:1");

            var cut = RenderPage();

            Assert.Single(cut.FindAll("tr.rz-data-row"));
            Assert.DoesNotContain("Xóa", cut.Markup);
        }
    }
}
