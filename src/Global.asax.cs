/*
 * Registers, at application start, the membership set-up filter for every action, and the default
 * route that falls back to Home/Index with an optional id.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using mvcClassicgrid.Filters;

namespace mvcClassicgrid
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalFilters.Filters.Add(new InitializeSimpleMembershipAttribute());
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
