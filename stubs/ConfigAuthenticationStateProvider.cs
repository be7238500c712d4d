// Stand-in for the site's sign-in, which can't be had here: signs in the user that the "SignIn"
// settings name (UserName, Roles); with no UserName, nobody is signed in.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

namespace Stubs
{
    public class ConfigAuthenticationStateProvider : AuthenticationStateProvider
    {
        private readonly IConfiguration _configuration;

        public ConfigAuthenticationStateProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public override Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var signIn = _configuration.GetSection("SignIn");
            var identity = new ClaimsIdentity();
            if (!string.IsNullOrEmpty(signIn["UserName"]))
            {
                var claims = signIn.GetSection("Roles").GetChildren().Select(role => new Claim(ClaimTypes.Role, role.Value))
                    .Append(new Claim(ClaimTypes.Name, signIn["UserName"]));
                identity = new ClaimsIdentity(claims, "Settings");
            }
            return Task.FromResult(new AuthenticationState(new ClaimsPrincipal(identity)));
        }
    }
}
