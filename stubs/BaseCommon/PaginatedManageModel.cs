// Stand-in for the maker's shared library Sellerix.BaseCommon.Web.Area: a grid row with manage links.
using System.Net;
using Microsoft.AspNetCore.Html;
using Sellerix.JqGrid;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon.Models;

public abstract class PaginatedManageModel
{
    public int? Page { get; set; }

    protected virtual string DetailsHref => null;

    protected virtual string DeleteHref => null;

    /// <summary>
    /// The grid column with the row's Details and Delete links (the grid posts Delete), each only where the
    /// model has its href.
    /// </summary>
    [GridData]
    public HtmlString Manage => new(string.Join(" ",
        new[] { (DetailsHref, "Details", ""), (DeleteHref, "Delete", " data-post") }
            .Where(link => link.Item1 != null)
            .Select(link => $"<a href=\"{WebUtility.HtmlEncode(link.Item1)}\"{link.Item3}>{link.Item2}</a>")));
}
