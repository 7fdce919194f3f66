/*
 * Exposes the sync flags read-only: its query is untracked, so changes made to its results are
 * never saved.
 */
using Microsoft.EntityFrameworkCore;
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.DAL.Repository.Base;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Repositories;

public class UserIsSyncRepository : RepositoryBase<UserIsSync>, IUserIsSyncRepository
{
    public UserIsSyncRepository(NpgsqlEFContext context) : base(context)
    {
    }

    public IQueryable<UserIsSync> Query() => Set.AsNoTracking();
}
