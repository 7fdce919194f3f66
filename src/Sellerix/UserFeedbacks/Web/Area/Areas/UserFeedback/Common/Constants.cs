/*
 * Role names for viewing and editing user feedback, used by the area's authorization attribute.
 */
namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Common;

public static class Constants
{
	public const string ViewRole = "UserFeedbackView";

	public const string EditRole = "UserFeedbackEdit";
}
