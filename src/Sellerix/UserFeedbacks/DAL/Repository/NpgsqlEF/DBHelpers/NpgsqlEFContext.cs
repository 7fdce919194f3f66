using Microsoft.EntityFrameworkCore;
using Sellerix.UserFeedbacks.DAL.Models;

namespace Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;

/// <summary>
/// The area's database on PostgreSQL. One context a request: it is also the unit of work that saves
/// what the request's repositories changed.
/// </summary>
public class NpgsqlEFContext : DbContext, IUserFeedbackUnitOfWork
{
    public NpgsqlEFContext(DbContextOptions<NpgsqlEFContext> options) : base(options)
    {
    }

    public DbSet<UserFeedback> UserFeedbacks { get; set; }

    public DbSet<UserIsSync> UserIsSyncs { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserIsSync>().HasKey(x => x.UserId);
        modelBuilder.Entity<UserIsSync>().Property(x => x.UserId).ValueGeneratedNever();
    }
}
