/*
 * Runs the application in memory against a local PostgreSQL test database and gives tests helpers
 * to reset feedback data, read rows back and build records. The constructor drops the database.
 * ConfigureWebHost points the app's UserFeedbacks connection string at that same database. Seed
 * and Find reach it through the host's own NpgsqlEFContext from a fresh scope.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.DAL.Repository.NpgsqlEF.DBHelpers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sellerix.UserFeedbacks.Tests;

/// <summary>
/// The example host on the local PostgreSQL, in a database of the tests' own that each run starts anew.
/// </summary>
public class ExampleHost : WebApplicationFactory<Program>
{
    /// <summary>
    /// Every test shares this one database and Seed wipes its tables, so the assembly turns off
    /// parallel test runs.
    /// </summary>
    private const string ConnectionString =
        "Host=localhost;Database=userfeedback_tests;Username=userfeedback;Password=userfeedback";

    public ExampleHost()
    {
        using var context = new NpgsqlEFContext(new DbContextOptionsBuilder<NpgsqlEFContext>()
            .UseNpgsql(ConnectionString).Options);
        context.Database.EnsureDeleted();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:UserFeedbacks", ConnectionString);
    }

    /// <summary>
    /// Redirects are not followed, so tests can assert the 302 status and Location header
    /// themselves.
    /// </summary>
    public HttpClient Client() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

    public async Task Seed(UserFeedback[] feedbacks, params UserIsSync[] syncs)
    {
        using var scope = Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<NpgsqlEFContext>();
        // Both tables are bulk-deleted in the database before the new set is added, clearing rows
        // from earlier tests. SaveChangesAsync then fills each passed entity's Id.
        await context.UserFeedbacks.ExecuteDeleteAsync();
        await context.UserIsSyncs.ExecuteDeleteAsync();
        context.AddRange(feedbacks);
        context.AddRange(syncs);
        await context.SaveChangesAsync();
    }

    public async Task<UserFeedback> Find(long id)
    {
        using var scope = Services.CreateScope();
        // A new scope gives a new context, so the row comes from the database, not from an entity
        // Seed tracked.
        return await scope.ServiceProvider.GetRequiredService<NpgsqlEFContext>().UserFeedbacks.FindAsync(id);
    }

    /// <summary>
    /// Created is fixed for every record. A null log leaves LogBytes null; any other log is stored
    /// as UTF-8 bytes.
    /// </summary>
    public static UserFeedback Feedback(long userId, string email, string message,
        FeedbackStatus status = FeedbackStatus.New, string log = null) => new()
    {
        UserId = userId, UserName = "user" + userId, Email = email, Message = message, Created = 1765000000,
        ClientLogStatusType = status, LogBytes = log == null ? null : System.Text.Encoding.UTF8.GetBytes(log),
    };
}

[CollectionDefinition(nameof(ExampleHost))]
public class ExampleHostCollection : ICollectionFixture<ExampleHost>
{
}
