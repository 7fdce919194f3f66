// Stand-in for the maker's shared library Sellerix.AreasConfiguration.Web: the contracts through which
// the host application loads an area.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Sellerix.AreasConfiguration.Web.Startup;

public interface IAreaConfigureServices
{
    void ConfigureServices(IServiceCollection services, IConfiguration configuration, string environmentName);
}

public interface IAreaConfigure
{
    /// <summary>
    /// Runs once at start, after routing, authentication and authorization are in the pipeline.
    /// </summary>
    void Execute(IApplicationBuilder app);

    void UseEndpoints(IApplicationBuilder app);

    void UseStaticFiles(IApplicationBuilder app);
}
