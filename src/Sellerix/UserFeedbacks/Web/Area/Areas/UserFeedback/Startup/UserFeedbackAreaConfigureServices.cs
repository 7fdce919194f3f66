using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.AreasConfiguration.Web.Startup;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.Extensions;
using Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Services;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Startup;

/// <summary>
/// Registers the Sellerix.UserFeedbacks area services to the DI.
/// </summary>
public class UserFeedbackAreaConfigureServices : IAreaConfigureServices
{
    /// <summary>
    /// Configure services
    /// </summary>
    public void ConfigureServices(
        IServiceCollection services,
        IConfiguration configuration,
        string environmentName
    )
    {
        // Configure services
        services.Configure<UserFeedbackConfigs>(configuration.GetSection(UserFeedbackConfigs.SectionKey));

        // Add a database handler (and an implementation of the repository pattern) to the DI container
        services.AddUserFeedbacksDal(configuration);

        // Add area services, one a request like the repository they use
        services.AddScoped<UserFeedbacksServices>();
        services.AddScoped<UserFeedbacksEmailServices>();
    }
}
