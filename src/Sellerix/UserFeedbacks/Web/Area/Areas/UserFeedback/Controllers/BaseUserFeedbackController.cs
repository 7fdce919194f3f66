/*
 * Abstract base for controllers in the UserFeedback area: it fixes the MVC area and passes the
 * identity user manager to BaseController.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Controllers;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Controllers;

[Area("UserFeedback")]
public abstract class BaseUserFeedbackController : BaseController
{
	protected BaseUserFeedbackController(UserManager<ApplicationUser> userManager) : base(userManager)
    {

    }
}
