using Microsoft.EntityFrameworkCore;

namespace InterfaceService.Services
{
    public static class ServiceRegistration
    {
        /// <summary>
        /// Registers the services of the Box Setting page over the SQLite store. Each service call
        /// takes its own context, as the page loads its data twice at once.
        /// </summary>
        public static IServiceCollection AddBoxSettingServices(this IServiceCollection services, string connectionString, string imageFolder)
        {
            Directory.CreateDirectory(imageFolder);
            services.AddDbContextFactory<BoxContext>(options => options.UseSqlite(connectionString));
            services.AddSingleton<IUploadService>(new UploadService(imageFolder));
            services.AddScoped<IBoxService, BoxService>();
            services.AddScoped<ICardService, CardService>();
            services.AddScoped<ICardSuggestionService, CardSuggestionService>();
            services.AddScoped<IGameplayService, GameplayService>();
            services.AddScoped<IImageService, ImageService>();
            services.AddScoped<ISlugService, SlugService>();
            services.AddScoped<IAuthenticationStateProvider, AuthenticationStateService>();
            return services;
        }
    }
}
