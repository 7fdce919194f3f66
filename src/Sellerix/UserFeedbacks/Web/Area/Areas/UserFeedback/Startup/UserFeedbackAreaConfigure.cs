/*
 * Plugs the feedback area into the host pipeline. It applies pending EF Core migrations on the
 * Npgsql context at startup and maps the area's controller route.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.AreasConfiguration.Web.Startup;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;

namespace Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Startup;

/// <summary>
/// Configures the Sellerix.UserFeedbacks area
/// </summary>
public class UserFeedbackAreaConfigure : IAreaConfigure
{
    /// <summary>
    /// The context is resolved from a temporary scope because it is registered per scope. The
    /// `using` disposes the scope and context once migration ends.
    /// </summary>
    public void Execute(IApplicationBuilder app)
    {
        // Apply migration
        using var serviceScope = app.ApplicationServices.CreateScope();
        serviceScope
            .ServiceProvider
            .GetRequiredService<NpgsqlEFContext>()
            .Database
            .Migrate();
    }

    public void UseEndpoints(IApplicationBuilder app)
    {
        // With this pattern, e.g. "UserFeedback/Feedback" routes to that controller's Index
        // action, and `id` is optional.
        app.UseEndpoints(endpointRouteBuilder =>
        {
            // Map Sellerix.UserFeedbacks area controller route
            endpointRouteBuilder.MapAreaControllerRoute(
                "UserFeedback_default",
                "UserFeedback",
                "UserFeedback/{controller}/{action=Index}/{id?}");
        });
    }

    /// <summary>
    /// The area serves no static files.
    /// </summary>
    public void UseStaticFiles(IApplicationBuilder app)
    {
    }
}
