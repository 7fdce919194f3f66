/*
 * A sync flag for each user, keyed by UserId, which the context never generates.
 */
namespace Sellerix.UserFeedbacks.DAL.Models;

public class UserIsSync
{
    public long UserId { get; set; }

    public bool IsSync { get; set; }
}
