namespace InterfaceService.Services
{
    /// <summary>Injected by the Box Setting page, which calls none of its members.</summary>
    public interface ISlugService
    {
    }

    public class SlugService : ISlugService
    {
    }
}
