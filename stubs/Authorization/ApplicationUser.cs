// Stand-in for the maker's shared library Sellerix.Authorization.Web: the application's user.
using Microsoft.AspNetCore.Identity;

namespace Sellerix.Authorization.Web.DAL.Models.Core;

public class ApplicationUser : IdentityUser
{
}
