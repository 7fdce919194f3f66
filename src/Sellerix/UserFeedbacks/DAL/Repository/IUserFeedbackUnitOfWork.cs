/*
 * Commits the request's repository changes; NpgsqlEFContext implements it.
 */
namespace Sellerix.UserFeedbacks.DAL.Repository;

public interface IUserFeedbackUnitOfWork
{
    Task<int> SaveChangesAsync(CancellationToken cancellationToken);
}
