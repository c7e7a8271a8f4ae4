// Stand-in for the server side of the grid library (namespaces Syncfusion.Mvc.Grid and
// Syncfusion.Grid), which no package registry here serves: only the members this project calls.
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Syncfusion.Mvc.Grid
{
    /// <summary>
    /// The paging values the grid's pager posts; GridActions reads them from the request.
    /// </summary>
    public class PagingParams
    {
    }
}

namespace Syncfusion.Grid
{
    public static class GridExtensions
    {
        /// <summary>
        /// Answers the page of rows that the request's StartIndex and PageSize name, with the total
        /// count, as JSON; a request with no paging values gets all rows.
        /// </summary>
        public static ActionResult GridActions<T>(this IEnumerable source)
        {
            var rows = source.Cast<T>().ToList();
            var request = HttpContext.Current.Request;
            int start, size;
            var page = int.TryParse(request["StartIndex"], out start) && int.TryParse(request["PageSize"], out size)
                ? rows.Skip(start).Take(size).ToList()
                : rows;
            return new JsonResult { Data = new { result = page, count = rows.Count }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
