/*
 * Three page actions, each setting a ViewBag message and returning View(), which renders the view
 * named after the action.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace mvcClassicgrid.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
