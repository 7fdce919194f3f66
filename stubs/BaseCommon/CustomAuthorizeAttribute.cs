// Stand-in for the maker's shared library Sellerix.BaseCommon.Web.Area: an area's role check.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;

/// <summary>
/// Lets in a signed-in user who holds one of DefaultRoles or CustomRoles: anyone else signed in gets
/// 403, and a request with no user is challenged.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public abstract class CustomAuthorizeAttribute : Attribute, IAuthorizationFilter
{
    protected abstract IEnumerable<string> DefaultRoles { get; }

    protected abstract IEnumerable<string> CustomRoles { get; }

    public void OnAuthorization(AuthorizationFilterContext context)
    {
        var user = context.HttpContext.User;
        if (user.Identity?.IsAuthenticated != true)
            context.Result = new ChallengeResult();
        else if (!DefaultRoles.Concat(CustomRoles).Any(user.IsInRole))
            context.Result = new ForbidResult();
    }
}
