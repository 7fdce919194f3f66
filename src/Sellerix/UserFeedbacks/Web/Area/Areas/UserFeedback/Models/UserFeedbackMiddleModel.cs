/*
 * Feedback model used as the per-user grid row and as the base of the details model. It copies the
 * entity, casts the status byte to FeedbackStatus and prepares the HTML for the message and the
 * user link.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Html;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;

public class UserFeedbackMiddleModel : PaginatedManageModel
{
    public long Id { get; set; }
    public long UserId { get; set; }

    /// <summary>
    /// UserId is a long, so the link markup contains only digits.
    /// </summary>
    public HtmlString User => new(string.Format("<a href=\"/GameUser/Details/{0}\">{0}</a>", UserId));

    public HtmlString Message { get; set; }

    public string Email { get; set; }
    
    public FeedbackStatus Status { get; set; }

    /// <summary>
    /// Validated when the details form is posted back. Empty text or more than 500 characters fails
    /// validation.
    /// </summary>
    [Required]
    [MinLength(1)]
    [MaxLength(500)]
    [DataType(DataType.MultilineText)]
    public string AdminComment { get; set; }

    public DateTime Created { get; set; }

    protected override string DetailsHref => $"/UserFeedback/UserFeedback/Details/{Id}?UserId={UserId}";

    public UserFeedbackMiddleModel()
    {
    }

    public UserFeedbackMiddleModel(
        DAL.Models.UserFeedback feedback, bool isBackToUser = false)
    {
        Id = feedback.Id;
        UserId = feedback.UserId;
        Email = feedback.Email;
        AdminComment = feedback.AdminComment;
        Status = (FeedbackStatus)feedback.ClientLogStatus;

        // The message is HTML-encoded inside a fixed-width wrapping div. HtmlString then keeps the
        // markup from being encoded a second time.
        Message = new HtmlString($@"<div class=""display-field"" style=""width: 700px; word-wrap: break-word;"">{System.Net.WebUtility.HtmlEncode(feedback.Message)}</div>");

        Created = Sellerix.Common.CustomDate.DateTimeFromSeconds(feedback.Created);
    }
}
