using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.DAL.Repository;

public interface IUserFeedbackRepository
{
    /// <summary>
    /// All feedback, or only that of one user.
    /// </summary>
    IQueryable<UserFeedback> Query(long? userId = null);

    int Count();

    Task<UserFeedback> FindAsync(long id, bool asNoTracking, CancellationToken cancellationToken);

    /// <summary>
    /// Marks the feedback for removal; the unit of work's SaveChangesAsync deletes it.
    /// </summary>
    Task RemoveAsync(long id, CancellationToken cancellationToken);

    Task<int> GetUserFeedbacksByStatus(byte status, CancellationToken cancellationToken);
}
