// Stand-in for the maker's shared library Sellerix.JqGrid: what the grid's partial view draws.
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Microsoft.AspNetCore.Html;

namespace Sellerix.JqGrid.Models;

public record JqGridColumn(string Name, string Index, string Label, bool Key, bool Sortable, bool Search,
    bool Hidden, string Link, bool Html);

public class JqWebGridModel
{
    public string GridId { get; }

    public string DataUrl { get; }

    public int Page { get; }

    public int RowsPerPage { get; }

    public IReadOnlyList<JqGridColumn> Columns { get; }

    protected JqWebGridModel(string gridId, string dataUrl, int? page, int rowsPerPage,
        IReadOnlyList<JqGridColumn> columns)
    {
        GridId = gridId;
        DataUrl = dataUrl;
        Page = page ?? 1;
        RowsPerPage = rowsPerPage;
        Columns = columns;
    }
}

/// <summary>
/// A grid of T's rows. T's columns are its properties that a show flag names (hidden where the flag is
/// false) and those that carry GridData.
/// </summary>
public class JqWebGridModel<T> : JqWebGridModel
{
    /// <param name="recordCount">Not drawn: the grid reads the record count from each page of rows.</param>
    public JqWebGridModel(string gridId, string dataUrl, int? page, int recordCount, ushort rowsPerPage,
        string caption, bool multiSelect,
        bool showId, bool showUserName, bool showIsSyncClientLog, bool showStatus, bool showEmail,
        bool showCreated, bool showMessage)
        : base(gridId, dataUrl, page, rowsPerPage, ColumnsOf(new Dictionary<string, bool>
        {
            ["Id"] = showId, ["UserName"] = showUserName, ["IsSyncClientLog"] = showIsSyncClientLog,
            ["Status"] = showStatus, ["Email"] = showEmail, ["Created"] = showCreated, ["Message"] = showMessage,
        }))
    {
    }

    private static IReadOnlyList<JqGridColumn> ColumnsOf(Dictionary<string, bool> show)
    {
        var columns = new List<JqGridColumn>();
        foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var data = property.GetCustomAttribute<GridDataAttribute>();
            if (data == null && !show.ContainsKey(property.Name))
                continue;
            data ??= new GridDataAttribute();
            columns.Add(new JqGridColumn(
                property.Name,
                data.DbColumnName ?? property.Name,
                property.GetCustomAttribute<DisplayAttribute>()?.Name ?? property.Name,
                data.Key && !columns.Any(column => column.Key),
                data.CanSort,
                data.CanSearch,
                show.TryGetValue(property.Name, out var shown) && !shown,
                data.Link,
                typeof(IHtmlContent).IsAssignableFrom(property.PropertyType)));
        }

        return columns;
    }
}
