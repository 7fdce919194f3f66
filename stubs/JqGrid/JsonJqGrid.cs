// Stand-in for the maker's shared library Sellerix.JqGrid: one page of rows as the grid reads it.
using System.Reflection;
using Microsoft.AspNetCore.Html;

namespace Sellerix.JqGrid.Models;

public class JsonJqGrid<T>
{
    public int Total { get; }

    public int Page { get; }

    public int Records { get; }

    /// <summary>
    /// One object a row, named by T's properties: an HtmlString cell as its HTML, an enum as its name,
    /// a date as text.
    /// </summary>
    public IReadOnlyList<Dictionary<string, object>> Rows { get; }

    public JsonJqGrid(int rowsPerPage, int page, int totalCount, IEnumerable<T> list)
    {
        Total = (totalCount + rowsPerPage - 1) / rowsPerPage;
        Page = page;
        Records = totalCount;
        var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        Rows = list.Select(row => properties.ToDictionary(property => property.Name,
            property => Cell(property.GetValue(row)))).ToList();
    }

    private static object Cell(object value) => value switch
    {
        HtmlString html => html.Value,
        Enum name => name.ToString(),
        DateTime date => date.ToString("yyyy-MM-dd HH:mm:ss"),
        _ => value,
    };
}
