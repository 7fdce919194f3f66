// Stand-in for the maker's sign-in service, which is not rebuilt here: every request is signed in as
// the user and the roles that the host's configuration names (StandInUser:Name, StandInUser:Roles as a
// comma-separated list). With no name configured, no one is signed in.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Sellerix.Authorization.Web;

public class StandInSignInOptions : AuthenticationSchemeOptions
{
    public string Name { get; set; }

    public string Roles { get; set; }
}

public class StandInSignInHandler : AuthenticationHandler<StandInSignInOptions>
{
    public const string SchemeName = "StandIn";

    public StandInSignInHandler(IOptionsMonitor<StandInSignInOptions> options, ILoggerFactory logger, UrlEncoder encoder)
        : base(options, logger, encoder)
    {
    }

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        if (string.IsNullOrEmpty(Options.Name))
            return Task.FromResult(AuthenticateResult.NoResult());

        var claims = new List<Claim> { new(ClaimTypes.Name, Options.Name) };
        claims.AddRange((Options.Roles ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(role => new Claim(ClaimTypes.Role, role)));
        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
    }
}
