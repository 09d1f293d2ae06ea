/*
 * At startup, registers areas, then a global error-handling filter, then the route table.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace SyteNix.Example13
{
	public class MvcApplication : System.Web.HttpApplication
	{
		public static void RegisterGlobalFilters(GlobalFilterCollection filters)
		{
			filters.Add(new HandleErrorAttribute());
		}

		public static void RegisterRoutes(RouteCollection routes)
		{
			// Requests for .axd handlers skip MVC routing.
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
			// An empty path resolves to User/Upload, and the id segment may be left out.
			routes.MapRoute("Default", "{controller}/{action}/{id}", new
			{
				controller = "User",
				action = "Upload",
				id = UrlParameter.Optional
			});
		}

		protected void Application_Start()
		{
			AreaRegistration.RegisterAllAreas();
			RegisterGlobalFilters(GlobalFilters.Filters);
			RegisterRoutes(RouteTable.Routes);
		}
	}
}
