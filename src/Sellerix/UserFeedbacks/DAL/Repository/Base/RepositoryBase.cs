using Microsoft.EntityFrameworkCore;

namespace Sellerix.UserFeedbacks.DAL.Repository.Base;

/// <summary>
/// What the area's repositories share: the entity set of the request's context.
/// </summary>
public abstract class RepositoryBase<TEntity> where TEntity : class
{
    protected readonly DbSet<TEntity> Set;

    protected RepositoryBase(DbContext context)
    {
        Set = context.Set<TEntity>();
    }
}
