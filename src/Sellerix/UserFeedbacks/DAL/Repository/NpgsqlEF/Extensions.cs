/*
 * Adds the area's PostgreSQL data layer to dependency injection. The context reads the connection
 * string named UserFeedbacks. The unit of work resolves to that same scoped context, so the
 * repositories and SaveChangesAsync share one change tracker per request.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Repositories;

namespace Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Extensions;

public static class ServiceCollectionExtensions
{
    public const string ConnectionStringName = "UserFeedbacks";

    /// <summary>
    /// Registers the context (also the unit of work) and the repositories, one of each a request.
    /// </summary>
    public static IServiceCollection AddUserFeedbacksDal(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddDbContext<NpgsqlEFContext>(options =>
            options.UseNpgsql(configuration.GetConnectionString(ConnectionStringName)));
        // This is a factory, not a registration of its own, so SaveChangesAsync commits exactly
        // what the repositories marked on this scope's context.
        services.AddScoped<IUserFeedbackUnitOfWork>(provider => provider.GetRequiredService<NpgsqlEFContext>());
        services.AddScoped<IUserFeedbackRepository, UserFeedbackRepository>();
        services.AddScoped<IUserIsSyncRepository, UserIsSyncRepository>();
        return services;
    }
}
