// Stand-in for the maker's shared library Sellerix.BaseCommon.Web.Area: the base of the areas' controllers.
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;

public abstract class BaseController : Controller
{
    protected UserManager<ApplicationUser> UserManager { get; }

    protected BaseController(UserManager<ApplicationUser> userManager)
    {
        UserManager = userManager;
    }
}
