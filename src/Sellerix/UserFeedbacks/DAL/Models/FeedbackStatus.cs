/*
 * Workflow state of one feedback, stored as the byte ClientLogStatus.
 */
namespace Sellerix.UserFeedbacks.DAL.Models;

public enum FeedbackStatus : byte
{
    New = 0,
    InProgress = 1,
    Closed = 2,
}
