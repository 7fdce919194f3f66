/*
 * Read access to the per-user sync flags as a query that can be composed further.
 */
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.DAL.Repository;

public interface IUserIsSyncRepository
{
    IQueryable<UserIsSync> Query();
}
