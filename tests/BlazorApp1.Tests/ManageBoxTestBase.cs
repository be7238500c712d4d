using AngleSharp.Dom;
using Bunit;
using Bunit.TestDoubles;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Radzen;
using YGOVN2.Shared;

namespace BlazorApp1.Tests
{
    /// <summary>
    /// Renders ManageBox over the services as the app registers them, each test on a store of its own
    /// (the seeded games, box types and cards), signed in with no role.
    /// </summary>
    public abstract class ManageBoxTestBase : BunitContext
    {
        protected readonly string ImageFolder;
        protected readonly BunitAuthorizationContext Authorization;

        protected ManageBoxTestBase()
        {
            string folder = Directory.CreateTempSubdirectory("box-setting-").FullName;
            ImageFolder = Path.Combine(folder, "images");
            Services.AddRadzenComponents();
            Services.AddBoxSettingServices($"Data Source={Path.Combine(folder, "box.db")}", ImageFolder);
            JSInterop.Mode = JSRuntimeMode.Loose;
            DefaultWaitTimeout = TimeSpan.FromSeconds(10);
            Authorization = AddAuthorization().SetAuthorized("admin");
            using var db = Services.GetRequiredService<IDbContextFactory<BoxContext>>().CreateDbContext();
            db.Database.EnsureCreated();
        }

        protected BoxContext Store() => Services.GetRequiredService<IDbContextFactory<BoxContext>>().CreateDbContext();

        protected async Task<Box> StoreBox(string name, string cardStringOnly)
        {
            var box = new Box { Name = name, Description = name + " text", GameplayTypeId = 1, BoxTypeId = 2, CardStringOnly = cardStringOnly, ImageData = [1, 2, 3], ContentType = "image/png" };
            await Services.GetRequiredService<IBoxService>().AddBox(new ManageBoxModel { Box = box });
            using var db = Store();
            return await db.Boxes.OrderBy(b => b.Id).LastAsync();
        }

        protected IRenderedComponent<ManageBox.ManageBox> RenderPage()
        {
            var cut = Render<ManageBox.ManageBox>();
            // The page's data is in once the box types are loaded and the loading overlay is gone.
            cut.WaitForAssertion(() => Assert.True(cut.Instance.BoxTypeList.Count > 0 && cut.FindAll(".loading-page").Count == 0));
            return cut;
        }

        // Each element is found and its event triggered in one go through cut.InvokeAsync, so that a
        // render between the two (the page loads its data twice at once) can't intervene.
        protected static Task Click(IRenderedComponent<ManageBox.ManageBox> cut, string selector, string text)
        {
            return cut.InvokeAsync(() => cut.FindAll(selector).Last(e => e.TextContent.Trim() == text).ClickAsync(new MouseEventArgs()));
        }

        /// <summary>Picks an item of the open dialog's Game or Box Type drop-down.</summary>
        protected static Task Pick(IRenderedComponent<ManageBox.ManageBox> cut, string label)
        {
            return cut.InvokeAsync(() => cut.FindAll($"li.rz-dropdown-item[aria-label=\"{label}\"]").Last().ClickAsync(new MouseEventArgs()));
        }

        /// <summary>Picks a card in the open card dialog as the auto-complete does, types its quantity and submits.</summary>
        protected static async Task AddCard(IRenderedComponent<ManageBox.ManageBox> cut, string name, int? quantity)
        {
            await cut.InvokeAsync(() => cut.FindAll("input[role=combobox]").Last().ChangeAsync(new ChangeEventArgs { Value = name }));
            if (quantity != null)
            {
                await cut.InvokeAsync(() => cut.FindAll("input[type=number]").Last().ChangeAsync(new ChangeEventArgs { Value = quantity.ToString() }));
            }
            await cut.InvokeAsync(() => cut.FindAll(".modal-window form").Last().SubmitAsync());
        }

        protected IEnumerable<JSRuntimeInvocation> Invoked(string identifier) => JSInterop.Invocations[identifier];

        protected static IEnumerable<string> Tiles(IRenderedComponent<ManageBox.ManageBox> cut) =>
            cut.FindAll(".col-10 .col-1").Select(t => t.QuerySelector("img").GetAttribute("alt") + " " + t.QuerySelector("p").TextContent.Trim());
    }
}
