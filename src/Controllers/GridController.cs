/*
 * Serves a grid page from generated student data. The GET action renders the first ten records
 * (codes 10001 to 10010) into its view, and the POST action hands the same ten records to the grid
 * library's GridActions helper, which builds the response to the grid's own requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Syncfusion.Mvc.Grid;
using System.Data.SqlClient;
using Syncfusion.Grid;
using System.Collections;
using mvcClassicgrid.Models;

namespace mvcClassicgrid.Controllers
{
    public class GridController : Controller
    {
        public ActionResult GridFeatures()
        {
            List<Student> order = new StudentDataContext().Student.Take<Student>(10).ToList();
            ViewData["ProductName"] = "Grid";
            return View(order);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult GridFeatures(PagingParams args)
        {
            IEnumerable orderdetails = new StudentDataContext().Student.Take<Student>(10).ToList();
            return orderdetails.GridActions<Student>();
        }
    }
}
