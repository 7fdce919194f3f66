/*
 * One user's feedback as stored: the sender, the message, a creation time in Unix seconds, an
 * admin comment and the raw log bytes. The status is kept as a byte column, and
 * ClientLogStatusType reads and writes that same byte as a FeedbackStatus.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Sellerix.UserFeedbacks.DAL.Models;

public class UserFeedback
{
    public long Id { get; set; }

    public long UserId { get; set; }

    public string UserName { get; set; }

    public string Email { get; set; }

    public string Message { get; set; }

    /// <summary>
    /// Unix time in seconds.
    /// </summary>
    public long Created { get; set; }

    public byte ClientLogStatus { get; set; }

    /// <summary>
    /// This is not a column; a byte with no FeedbackStatus name, such as 9, still casts through
    /// unchanged.
    /// </summary>
    [NotMapped]
    public FeedbackStatus ClientLogStatusType
    {
        get => (FeedbackStatus)ClientLogStatus;
        set => ClientLogStatus = (byte)value;
    }

    public string AdminComment { get; set; }

    public byte[] LogBytes { get; set; }
}
