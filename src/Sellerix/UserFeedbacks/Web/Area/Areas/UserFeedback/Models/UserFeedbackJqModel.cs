/*
 * Row model for the history grid. It copies a feedback entity's fields and derives a typed status
 * from the stored byte. GridData attributes mark which columns are keys, sortable or searchable.
 * The Page value set by the constructor goes into the Details and Delete links.
 */
using System;
using Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;
using Sellerix.JqGrid;
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;

public class UserFeedbackJqModel : PaginatedManageModel
{
    [GridData(Key = true, CanSort = true, CanSearch = true)]
    public long Id { get; set; }

    [GridData(CanSort = true, CanSearch = false)]
    public DateTime Created { get; set; }

    [GridData(Key = true, CanSort = true, CanSearch = true, Link = "/GameUser/Details")]
    public long UserId { get; set; }

    [GridData(CanSort = true, CanSearch = true)]
    public string Email { get; set; }

    [GridData(CanSort = true, CanSearch = true)]
    public string Message { get; set; }

    /// <summary>
    /// Raw stored status byte; Status below casts it to FeedbackStatus.
    /// </summary>
    public byte ClientLogStatus { get; set; }
    
    /// <summary>
    /// The grid column is tied to the ClientLogStatus name through DbColumnName.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Display(Name = "Status")]
    [GridData(DbColumnName = "ClientLogStatus", CanSort = true)]
    public FeedbackStatus Status => (FeedbackStatus)ClientLogStatus;
    
    /// <summary>
    /// Page is added to the query string so the Details action receives it as its page argument.
    /// </summary>
    protected override string DetailsHref => $"/UserFeedback/UserFeedback/Details/{Id}?UserId={UserId}&Page={Page}";
    protected override string DeleteHref => $"/UserFeedback/UserFeedback/Delete/{Id}?Page={Page}";

    public UserFeedbackJqModel() { }

    public UserFeedbackJqModel(DAL.Models.UserFeedback feedback, int? page, bool isBackToUser = false)
    {
        // The stored Created value goes through CustomDate.DateTimeFromSeconds.
        Created = Sellerix.Common.CustomDate.DateTimeFromSeconds(feedback.Created);
        Id = feedback.Id;
        UserId = feedback.UserId;
        Email = feedback.Email;
        ClientLogStatus = feedback.ClientLogStatus;
        Message = feedback.Message;
        Page = page;
    }
}
