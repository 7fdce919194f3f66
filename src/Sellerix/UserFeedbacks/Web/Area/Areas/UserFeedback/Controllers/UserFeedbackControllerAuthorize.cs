/*
 * Authorization attribute for the feedback controller: it gives CustomAuthorizeAttribute the view
 * role as its default roles and the edit role as its custom roles.
 */
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon;
using System.Collections.Generic;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Controllers;

public class UserFeedbackControllerAuthorize : CustomAuthorizeAttribute
{
    protected override IEnumerable<string> DefaultRoles { get; } = new List<string> { Common.Constants.ViewRole };

    protected override IEnumerable<string> CustomRoles { get; } = new List<string> { Common.Constants.EditRole };
}
