/*
 * Integration tests for the feedback pages: the history page and its ListHistory JSON feed with
 * paging, sorting and jqGrid-style filters, and the per-user Index page with its List feed. Each
 * data test reseeds the shared database through the host and reads grid JSON, reducing rows to Id
 * arrays for comparison.
 */
using System.Net;
using System.Text.Json;
using Sellerix.UserFeedbacks.DAL.Models;
using Xunit;
using static Sellerix.UserFeedbacks.Tests.ExampleHost;

namespace Sellerix.UserFeedbacks.Tests;

[Collection(nameof(ExampleHost))]
public class FeedbackListTests(ExampleHost host)
{
    private const long Ann = 1_000_007, Bob = 1_000_008;

    /// <summary>
    /// Parses the body and returns its root, which carries total pages, records and rows.
    /// </summary>
    private static async Task<JsonElement> Json(HttpClient client, string url) =>
        JsonDocument.Parse(await client.GetStringAsync(url)).RootElement;

    /// <summary>
    /// Keeps each row's Id in response order, so assertions check ordering directly.
    /// </summary>
    private static long[] Ids(JsonElement grid) =>
        grid.GetProperty("rows").EnumerateArray().Select(row => row.GetProperty("Id").GetInt64()).ToArray();

    [Fact]
    public async Task HistoryPageDrawsTheGridOverListHistory()
    {
        var response = await host.Client().GetAsync("/UserFeedback/UserFeedback/History");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var page = await response.Content.ReadAsStringAsync();
        // Checks only that the page holds the grid table and the ListHistory URL it loads data
        // from.
        Assert.Contains("<table id=\"jqGridUserFeedbackHistory\">", page);
        Assert.Contains("\"/UserFeedback/UserFeedback/ListHistory\"", page);
    }

    [Fact]
    public async Task ListHistoryPagesSortsAndSearches()
    {
        var first = Feedback(Ann, "ann@example.com", "crash", FeedbackStatus.Closed);
        var second = Feedback(Bob, "bob@example.com", "lag");
        var third = Feedback(Ann, "zed@example.com", "crash again", FeedbackStatus.InProgress);
        // Seed assigns the Ids. All three rows share one Created value, so the expected
        // newest-first order can follow only those Ids.
        await host.Seed([first, second, third]);
        var client = host.Client();
        const string url = "/UserFeedback/UserFeedback/ListHistory?rows=2&page=";

        var newestFirst = await Json(client, url + "1");
        // Three rows at two per page give 2 pages: page 1 holds third and second, page 2 only
        // first.
        Assert.Equal(2, newestFirst.GetProperty("total").GetInt32());
        Assert.Equal(3, newestFirst.GetProperty("records").GetInt32());
        Assert.Equal([third.Id, second.Id], Ids(newestFirst));
        var row = newestFirst.GetProperty("rows")[0];
        Assert.Equal("InProgress", row.GetProperty("Status").GetString());
        // The Manage cell carries a delete link built from the row's Id and the current page.
        Assert.Contains($"href=\"/UserFeedback/UserFeedback/Delete/{third.Id}?Page=1\"", row.GetProperty("Manage").GetString());
        Assert.Equal([first.Id], Ids(await Json(client, url + "2")));

        // Email ascending runs ann, bob, zed, so page 1 is first then second.
        Assert.Equal([first.Id, second.Id], Ids(await Json(client, url + "1&sidx=Email&sord=asc")));
        // Sorting status descending leaves second, the New row, off page 1.
        Assert.Equal([first.Id, third.Id], Ids(await Json(client, url + "1&sidx=ClientLogStatus&sord=desc")));

        // Both rules must hold: Message contains crash and UserId contains Ann's id. That matches
        // first and third ("crash again") but not Bob's lag.
        var filters = Uri.EscapeDataString("{\"groupOp\":\"AND\",\"rules\":[{\"field\":\"Message\",\"op\":\"cn\",\"data\":\"crash\"},{\"field\":\"UserId\",\"op\":\"cn\",\"data\":\"" + Ann + "\"}]}");
        var searched = await Json(client, url + "1&sidx=Id&sord=asc&_search=true&filters=" + filters);
        Assert.Equal(2, searched.GetProperty("records").GetInt32());
        Assert.Equal([first.Id, third.Id], Ids(searched));
    }

    [Fact]
    public async Task UserPageListsOnlyThatUsersFeedbackAndRedirectsOtherwise()
    {
        var older = Feedback(Ann, "ann@example.com", "crash");
        var newer = Feedback(Ann, "ann@example.com", "again");
        await host.Seed([older, Feedback(Bob, "bob@example.com", "lag"), newer],
            new UserIsSync { UserId = Ann, IsSync = true });
        var client = host.Client();

        var page = await client.GetAsync($"/UserFeedback/UserFeedback/Index/{Ann}");
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        Assert.Contains($"\"/UserFeedback/UserFeedback/List/{Ann}\"", await page.Content.ReadAsStringAsync());

        // Only Ann's two rows come back, newest first. With one row per page, page 2 holds the
        // older one.
        Assert.Equal([newer.Id, older.Id], Ids(await Json(client, $"/UserFeedback/UserFeedback/List/{Ann}?rows=30")));
        Assert.Equal([older.Id], Ids(await Json(client, $"/UserFeedback/UserFeedback/List/{Ann}?rows=1&page=2")));

        // Bob has feedback but no sync record; the third user has none at all.
        foreach (var user in new[] { Bob, 1_000_009 })
        {
            // Both users must get a 302 to the history page rather than a rendered user page.
            var redirect = await client.GetAsync($"/UserFeedback/UserFeedback/Index/{user}");
            Assert.Equal(HttpStatusCode.Redirect, redirect.StatusCode);
            Assert.Equal("/UserFeedback/UserFeedback/History", redirect.Headers.Location?.OriginalString);
        }
    }
}
