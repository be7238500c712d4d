/*
 * Declares card lookups by name, standard or rush, and by box.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface ICardService
    {
        Task<Card> GetSingleCard(string name);
        Task<Card> GetSingleRushCard(string name);
        Task<List<Card>> GetCardByBoxId(int boxId);
    }
}
