// Stand-in for the maker's shared library Sellerix.Configuration: a settings class bound from a section.
namespace Sellerix.Configuration.Interfaces;

public interface IConfigurationModel
{
    string SectionName { get; }
}
