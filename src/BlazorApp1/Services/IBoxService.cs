/*
 * Declares the box operations the page uses, which BoxService implements over the store.
 */
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public interface IBoxService
    {
        Task AddBox(ManageBoxModel model);
        Task EditBox(ManageBoxModel model);
        Task DeleteBox(Box box);
        Task<List<Box>> GetAllBoxIncludeGameplayAndBoxType();
        Task<List<BoxType>> GetAllBoxType();
    }
}
