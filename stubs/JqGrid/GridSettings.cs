// Stand-in for the maker's shared library Sellerix.JqGrid: the grid's request for a page of rows.
using Microsoft.AspNetCore.Mvc;

namespace Sellerix.JqGrid.Models.Grid;

/// <summary>Bound from the parameters that jqGrid sends; the defaults are jqGrid's own.</summary>
public class GridSettings
{
    [FromQuery(Name = "page")]
    public int Page { get; set; } = 1;

    [FromQuery(Name = "rows")]
    public ushort RowsPerPage { get; set; } = 20;

    [FromQuery(Name = "sidx")]
    public string SortColumn { get; set; }

    [FromQuery(Name = "sord")]
    public string SortOrder { get; set; }

    [FromQuery(Name = "_search")]
    public bool IsSearch { get; set; }

    /// <summary>JSON: { "groupOp": "AND", "rules": [ { "field", "op", "data" } ] }.</summary>
    [FromQuery(Name = "filters")]
    public string Filters { get; set; }
}
