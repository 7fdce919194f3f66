/*
 * Reads and removes UserFeedback rows through the request's NpgsqlEFContext. Display reads are
 * untracked. FindAsync tracks only when asked, so a caller can change the entity and commit it
 * through the unit of work.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.DAL.Repository.Base;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Repositories;

public class UserFeedbackRepository : RepositoryBase<UserFeedback>, IUserFeedbackRepository
{
    public UserFeedbackRepository(NpgsqlEFContext context) : base(context)
    {
    }

    public IQueryable<UserFeedback> Query(long? userId = null)
    {
        var query = Set.AsNoTracking();
        // Given a userId, only that user's rows are returned; null returns every row.
        return userId == null ? query : query.Where(x => x.UserId == userId);
    }

    public int Count() => Set.Count();

    public Task<UserFeedback> FindAsync(long id, bool asNoTracking, CancellationToken cancellationToken)
    {
        return (asNoTracking ? Set.AsNoTracking() : Set).FirstOrDefaultAsync(x => x.Id == id, cancellationToken);
    }

    public async Task RemoveAsync(long id, CancellationToken cancellationToken)
    {
        // The entity must be tracked for Remove to apply. An unknown id is ignored, and nothing is
        // deleted until SaveChangesAsync runs.
        var feedback = await FindAsync(id, false, cancellationToken);
        if (feedback != null)
            Set.Remove(feedback);
    }

    public Task<int> GetUserFeedbacksByStatus(byte status, CancellationToken cancellationToken)
    {
        // Counts, in the database, the rows whose stored byte equals status; for example, 0 counts
        // New feedback.
        return Set.CountAsync(x => x.ClientLogStatus == status, cancellationToken);
    }
}
