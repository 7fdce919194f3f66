// Stand-in for the maker's shared library Sellerix.Paginator: one page of a query.
namespace Sellerix.Paginator;

public class PaginatedList<T>
{
    public int Page { get; }

    public int RowsPerPage { get; }

    public int TotalCount { get; }

    public IReadOnlyList<T> List { get; }

    public PaginatedList(int page, int rowsPerPage, int totalCount, IReadOnlyList<T> list)
    {
        Page = page;
        RowsPerPage = rowsPerPage;
        TotalCount = totalCount;
        List = list;
    }
}

public static class PaginatorExtensions
{
    /// <summary>
    /// Reads page <paramref name="page"/> (from 1) of the query and maps its rows with the selector.
    /// </summary>
    public static PaginatedList<TResult> Paginate<TSource, TResult>(this IQueryable<TSource> query,
        int rowsPerPage, int page, Func<TSource, TResult> selector)
    {
        page = Math.Max(page, 1);
        var totalCount = query.Count();
        var list = query.Skip((page - 1) * rowsPerPage).Take(rowsPerPage).AsEnumerable().Select(selector).ToList();
        return new PaginatedList<TResult>(page, rowsPerPage, totalCount, list);
    }
}
