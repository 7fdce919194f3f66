/*
 * Drives the feedback Details and Delete pages over HTTP on the shared ExampleHost, and checks
 * what reaches the store through host.Find. Each test seeds one feedback whose log spans two days.
 * Tests then read the rendered page, post the edit form, or post a delete with the antiforgery
 * token from the History page. The last test calls the log parser directly.
 */
using System.Net;
using System.Text.RegularExpressions;
using Sellerix.UserFeedbacks.DAL.Models;
using Sellerix.UserFeedbacks.Web.Area.Areas.UserFeedback.Models;
using Xunit;
using static Sellerix.UserFeedbacks.Tests.ExampleHost;

namespace Sellerix.UserFeedbacks.Tests;

[Collection(nameof(ExampleHost))]
public class DetailsTests(ExampleHost host)
{
    private async Task<UserFeedback> SeedOne()
    {
        // Log entries from two days, one entry followed by a line with no timestamp. Dates read
        // month-day-year, so 12-02-2025 is the second of December.
        var feedback = Feedback(7, "ann@example.com", "<b>crash</b>",
            log: "[12-01-2025 10:00:00.000] a\nstack\n[12-02-2025 09:00:00.000] b\n[12-02-2025 11:30:00.500] c\n");
        await host.Seed([feedback]);
        return feedback;
    }

    /// <summary>
    /// Status 2 is Closed in FeedbackStatus.
    /// </summary>
    private static FormUrlEncodedContent Form(string comment) =>
        new(new Dictionary<string, string> { ["Status"] = "2", ["AdminComment"] = comment });

    [Fact]
    public async Task DetailsShowsTheEncodedMessageAndTheLogNewestDayFirst()
    {
        var feedback = await SeedOne();

        // UserId and Page are passed so that the page's back link returns to History page 2.
        var response = await host.Client().GetAsync($"/UserFeedback/UserFeedback/Details/{feedback.Id}?UserId=7&Page=2");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var page = await response.Content.ReadAsStringAsync();
        Assert.Contains("&lt;b&gt;crash&lt;/b&gt;", page);
        // Days come newest first and are separated by an hr, and entries within a day are also
        // newest first.
        Assert.Contains("<pre>[12-02-2025 11:30:00.500] c\n[12-02-2025 09:00:00.000] b</pre><hr /><pre>[12-01-2025 10:00:00.000] a\n", page);
        Assert.Contains("href=\"/UserFeedback/UserFeedback/History?page=2\"", page);
    }

    [Fact]
    public async Task SavingStoresStatusAndCommentThenReturnsToHistory()
    {
        var feedback = await SeedOne();

        var response = await host.Client().PostAsync($"/UserFeedback/UserFeedback/Details/{feedback.Id}?UserId=7&Page=2",
            Form("fixed in 1.2"));

        // A valid post redirects to History instead of showing Details again.
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.StartsWith("/UserFeedback/UserFeedback/History", response.Headers.Location?.OriginalString);
        var stored = await host.Find(feedback.Id);
        Assert.Equal(FeedbackStatus.Closed, stored.ClientLogStatusType);
        Assert.Equal("fixed in 1.2", stored.AdminComment);
    }

    [Fact]
    public async Task AnEmptyCommentIsRefusedAndNothingStored()
    {
        var feedback = await SeedOne();

        var response = await host.Client().PostAsync($"/UserFeedback/UserFeedback/Details/{feedback.Id}",
            Form(""));

        // An empty comment fails validation: the form comes back with 200 and a field error, and
        // the row keeps New and a null comment.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("field-validation-error", await response.Content.ReadAsStringAsync());
        var stored = await host.Find(feedback.Id);
        Assert.Equal(FeedbackStatus.New, stored.ClientLogStatusType);
        Assert.Null(stored.AdminComment);
    }

    [Fact]
    public async Task DeleteRemovesTheFeedback()
    {
        var feedback = await SeedOne();

        var client = host.Client();
        var url = $"/UserFeedback/UserFeedback/Delete/{feedback.Id}?Page=1";
        var history = await client.GetStringAsync("/UserFeedback/UserFeedback/History");
        // The token is read from History's hidden field because the Delete post needs it.
        var token = Regex.Match(history, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;

        // Delete refuses GET with 405, and the row survives.
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync(url)).StatusCode);
        Assert.NotNull(await host.Find(feedback.Id));
        var response = await client.PostAsync(url, new FormUrlEncodedContent([new("__RequestVerificationToken", token)]));

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Null(await host.Find(feedback.Id));
        // Details for a removed id redirects back to History.
        var details = await client.GetAsync($"/UserFeedback/UserFeedback/Details/{feedback.Id}");
        Assert.Equal("/UserFeedback/UserFeedback/History", details.Headers.Location?.OriginalString);
    }

    [Fact]
    public void LogParserGroupsLinesByDayNewestFirst()
    {
        // The indent the parser puts before lines that do not begin with a readable timestamp.
        var tab = new string(' ', 37);

        var days = new UserClientLogModel().LogParser(
            "[12-01-2025 10:00:00.000] a\n[12-02-2025 08:00:00.000] b\n[bad date] c\nno bracket d\n[12-02-2025 09:00:00.000] e");

        // Lines without a readable date stay after the dated entry before them (b), indented, in
        // their original order. The dated entries of a day are reversed, so e comes before b.
        Assert.Equal([new DateTime(2025, 12, 2), new DateTime(2025, 12, 1)], days.Keys);
        Assert.Equal($"[12-02-2025 09:00:00.000] e\n[12-02-2025 08:00:00.000] b\n{tab}[bad date] c\n{tab}no bracket d",
            days[new DateTime(2025, 12, 2)]);
        Assert.Equal("[12-01-2025 10:00:00.000] a", days[new DateTime(2025, 12, 1)]);
    }
}
