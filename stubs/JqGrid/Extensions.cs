// Stand-in for the maker's shared library Sellerix.JqGrid: sorting and searching an entity query the
// way the grid asks (through System.Linq.Dynamic.Core), and answering the grid with a page of rows.
using System.ComponentModel;
using System.Linq.Dynamic.Core;
using System.Reflection;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Models;
using Sellerix.JqGrid.Models.Grid;
using Sellerix.Paginator;

namespace Sellerix.JqGrid.Extensions;

public static class JqGridExtensions
{
    private record Filter(string Field, string Op, string Data);

    private record FilterGroup(List<Filter> Rules);

    /// <summary>
    /// Keeps the rows that match every searched column, sorted by the requested column or else the default
    /// one. Columns name the entity's properties (the grid sends a column's DbColumnName where it has one).
    /// A text column matches on "cn" (contains), anything else on equality; a value that is not of the
    /// column's type matches no row.
    /// </summary>
    public static IQueryable<TEntity> GridQuery<TEntity>(this IQueryable<TEntity> query, GridSettings grid,
        string defaultSortColumn, ListSortDirection defaultSortDirection)
    {
        var filters = grid.IsSearch && !string.IsNullOrEmpty(grid.Filters)
            ? JsonSerializer.Deserialize<FilterGroup>(grid.Filters, JsonSerializerOptions.Web)?.Rules
            : null;
        foreach (var filter in filters ?? [])
        {
            var property = Property<TEntity>(filter.Field)
                           ?? throw new ArgumentException($"No column {filter.Field} to search.");
            if (property.PropertyType == typeof(string) && filter.Op == "cn")
            {
                query = query.Where($"{property.Name}.Contains(@0)", filter.Data ?? string.Empty);
                continue;
            }

            object value;
            try
            {
                value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(filter.Data);
            }
            catch (Exception)
            {
                value = null;
            }

            query = value == null ? query.Where("false") : query.Where($"{property.Name} == @0", value);
        }

        var sort = Property<TEntity>(grid.SortColumn);
        var descending = sort == null ? defaultSortDirection == ListSortDirection.Descending : grid.SortOrder == "desc";
        return query.OrderBy((sort ?? Property<TEntity>(defaultSortColumn)).Name + (descending ? " desc" : ""));
    }

    /// <summary>
    /// Answers the grid with the paginator's page of rows.
    /// </summary>
    public static JsonResult JqGridJsonResult<T>(this Controller controller, PaginatedList<T> paginator)
    {
        return controller.Json(new JsonJqGrid<T>(paginator.RowsPerPage, paginator.Page, paginator.TotalCount,
            paginator.List));
    }

    private static PropertyInfo Property<TEntity>(string name) => string.IsNullOrEmpty(name)
        ? null
        : typeof(TEntity).GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
}
