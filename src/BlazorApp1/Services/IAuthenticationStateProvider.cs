namespace InterfaceService.Services
{
    /// <summary>Injected by the Box Setting page, which calls none of its members.</summary>
    public interface IAuthenticationStateProvider
    {
    }

    public class AuthenticationStateService : IAuthenticationStateProvider
    {
    }
}
