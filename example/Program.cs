// A short host for the UserFeedback area: it loads the area as the admin application does, and
// registers the stand-ins for the services that the application gives its areas (see README.md).
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;
using Sellerix.Authorization.Web;
using Sellerix.Authorization.Web.DAL.Models.Core;
using Sellerix.Email.Services;
using Sellerix.Email.Services.Interfaces;
using Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Startup;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllersWithViews();
builder.Services.AddAuthentication(StandInSignInHandler.SchemeName)
    .AddScheme<StandInSignInOptions, StandInSignInHandler>(StandInSignInHandler.SchemeName,
        options => builder.Configuration.GetSection("StandInUser").Bind(options));
// Users live in an in-memory database named Users. AddIdentityCore over it supplies the
// UserManager<ApplicationUser> that the controllers' base class takes.
builder.Services.AddDbContext<UsersContext>(options => options.UseInMemoryDatabase("Users"));
builder.Services.AddIdentityCore<ApplicationUser>().AddEntityFrameworkStores<UsersContext>();
builder.Services.AddScoped<IEmailSenderService, SmtpEmailSenderService>();
// The area adds its own services to the same collection, reading the same configuration and
// environment name.
new UserFeedbackAreaConfigureServices().ConfigureServices(builder.Services, builder.Configuration,
    builder.Environment.EnvironmentName);

var app = builder.Build();
var area = new UserFeedbackAreaConfigure();
// Files under node_modules are served at /lib, ahead of the area's own static files.
app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(app.Environment.ContentRootPath, "node_modules")),
    RequestPath = "/lib",
});
area.UseStaticFiles(app);
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
// Execute runs after routing, authentication and authorization are in the pipeline, as the area
// contract expects; endpoints are mapped last.
area.Execute(app);
area.UseEndpoints(app);
app.Run();

/// <summary>
/// IdentityUserContext holds the user tables only, without roles.
/// </summary>
internal class UsersContext(DbContextOptions<UsersContext> options) : IdentityUserContext<ApplicationUser>(options);
