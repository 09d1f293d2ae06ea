/*
 * Renders the Upload view, which the default route sends bare requests to.
 */
using System.Web.Mvc;

namespace SyteNix.Example13.Controllers
{
	public class UserController : Controller
	{
		public ActionResult Upload()
		{
			return base.View();
		}
	}
}
