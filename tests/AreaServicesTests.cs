/*
 * Checks the area's services and its role check against the shared ExampleHost fixture. Each test
 * seeds feedback through the host, then either resolves a service in a fresh scope or sends a
 * request. Where a test needs a replaced email sender or other roles, it derives a host with
 * WithWebHostBuilder.
 */
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Sellerix.Email.Services;
using Sellerix.Email.Services.Interfaces;
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Services;
using Xunit;
using static Sellerix.UserFeedbacks.Tests.ExampleHost;

namespace Sellerix.UserFeedbacks.Tests;

[Collection(nameof(ExampleHost))]
public class AreaServicesTests(ExampleHost host)
{
    /// <summary>
    /// Records each send's arguments in call order instead of mailing, so a test can compare a send
    /// as one array.
    /// </summary>
    private class SentEmails : IEmailSenderService
    {
        public readonly List<object[]> Sent = [];

        public Task SendWithAttachmentAsync(string from, string to, string subject, string body, bool isBodyHtml,
            (string FileName, byte[] Content, string ContentType) attachmentFiles,
            CancellationToken cancellationToken, SmtpSettings settings)
        {
            Sent.Add([from, to, subject, body, isBodyHtml, attachmentFiles.FileName, attachmentFiles.Content,
                attachmentFiles.ContentType]);
            return Task.CompletedTask;
        }
    }

    [Fact]
    public async Task CountsNewFeedback()
    {
        // Two of the three are New and one is Closed, so the expected count is 2.
        await host.Seed([
            Feedback(1, "a@example.com", "a"), Feedback(2, "b@example.com", "b", FeedbackStatus.Closed),
            Feedback(3, "c@example.com", "c"),
        ]);

        using var scope = host.Services.CreateScope();
        var count = await scope.ServiceProvider.GetRequiredService<UserFeedbacksServices>()
            .GetNewUserFeedbacks(CancellationToken.None);

        Assert.Equal(2, count);
    }

    [Fact]
    public async Task EmailsTheFeedbackWithItsLogsToSupport()
    {
        // The ampersand in the address and the tags in the name and message test encoding: the
        // subject keeps the name raw, while the HTML body escapes the name, address and message.
        var feedback = Feedback(5, "ann&co@example.com", "stored");
        feedback.UserName = "<b>Ann</b>";
        await host.Seed([feedback]);
        var emails = new SentEmails();
        // This is registered after the app's own services, so resolving IEmailSenderService gives
        // the recorder instead of SmtpEmailSenderService.
        using var mailingHost = host.WithWebHostBuilder(builder =>
            builder.ConfigureTestServices(services => services.AddSingleton<IEmailSenderService>(emails)));

        using var scope = mailingHost.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<UserFeedbacksEmailServices>()
            .SendUserFeedbackEmailAsync(5, feedback.Id, "it <i>lags</i>", [1, 2, 3], CancellationToken.None);

        // The order follows SentEmails: from, to, subject, body, isBodyHtml, then the attachment's
        // name, bytes and content type. Sender and recipient are both support@localhost.
        Assert.Equal([
            "support@localhost", "support@localhost", "User #5(<b>Ann</b>) feedback.",
            "Feedback from <a href=\"mailto:ann&amp;co@example.com\">&lt;b&gt;Ann&lt;/b&gt; (ann&amp;co@example.com)</a><hr/>it &lt;i&gt;lags&lt;/i&gt;",
            true, "Logs.txt", new byte[] { 1, 2, 3 }, "text/plain",
        ], Assert.Single(emails.Sent));
    }

    [Fact]
    public async Task AUserWithoutTheAreasRolesIsForbidden()
    {
        // The user is still signed in but holds only the role Other, so the authorization filter
        // answers 403 rather than a challenge.
        using var otherRoleHost = host.WithWebHostBuilder(builder => builder.UseSetting("StandInUser:Roles", "Other"));

        var response = await otherRoleHost.CreateClient().GetAsync("/UserFeedback/UserFeedback/History");

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
    }
}
