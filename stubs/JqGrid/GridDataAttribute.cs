// Stand-in for the maker's shared library Sellerix.JqGrid: how a model's property shows in the grid.
namespace Sellerix.JqGrid;

[AttributeUsage(AttributeTargets.Property)]
public class GridDataAttribute : Attribute
{
    /// <summary>The first key column gives the row its id.</summary>
    public bool Key { get; set; }

    public bool CanSort { get; set; }

    public bool CanSearch { get; set; }

    /// <summary>The cell links to this URL with its value as the last path segment.</summary>
    public string Link { get; set; }

    /// <summary>The entity's property that the column sorts and searches on.</summary>
    public string DbColumnName { get; set; }
}
