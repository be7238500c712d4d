/*
 * Builds and runs the interactive-server Blazor app with Radzen, authorization backed by the
 * settings-based sign-in, and the Box Setting services over a SQLite file in the content root.
 * Once built, it creates the store if it is absent and serves uploaded box images before mapping
 * the components.
 */
using BlazorApp1.Components;
using InterfaceService.Services;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;
using Radzen;
using Stubs;

var builder = WebApplication.CreateBuilder(args);
string root = builder.Environment.ContentRootPath;
string imageFolder = Path.Combine(root, builder.Configuration["BoxImageFolder"]);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddRadzenComponents();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddAuthorization();
builder.Services.AddScoped<AuthenticationStateProvider, ConfigAuthenticationStateProvider>();
// The database file is found beside the app, wherever it is started from.
builder.Services.AddBoxSettingServices(builder.Configuration.GetConnectionString("Box").Replace("Data Source=", $"Data Source={root}/"), imageFolder);

var app = builder.Build();

using (var db = app.Services.GetRequiredService<IDbContextFactory<BoxContext>>().CreateDbContext())
{
    // EnsureCreated writes the schema and seed data only when the database does not yet exist.
    db.Database.EnsureCreated();
}

app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(imageFolder), RequestPath = ImageService.BoxImagePath });
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
