/*
 * Declares the listing of gameplay types, which GameplayService implements.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IGameplayService
    {
        Task<List<GameplayType>> GetAllGamePlay();
    }
}
