/*
 * Lists the gameplay types through a fresh context for each call. In a new store these are the
 * three seeded games.
 */
using Microsoft.EntityFrameworkCore;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class GameplayService : IGameplayService
    {
        private readonly IDbContextFactory<BoxContext> _contextFactory;

        public GameplayService(IDbContextFactory<BoxContext> contextFactory)
        {
            _contextFactory = contextFactory;
        }

        public async Task<List<GameplayType>> GetAllGamePlay()
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            return await db.GameplayTypes.ToListAsync();
        }
    }
}
