/*
 * Tests the model layer in process: the generated course list, the session-backed course store,
 * and how a failure in membership set-up comes out. StartSession puts a fresh HttpContext with an
 * empty in-process session in place, and the store test expects each new session to start again
 * from the first 100 generated courses. Any test that touches OrderRepository has to call
 * StartSession first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using mvcClassicgrid.Filters;
using mvcClassicgrid.Models;
using Xunit;

namespace mvcClassicgrid.Tests
{
    public class ModelTests
    {
        [Fact]
        public void GeneratedCoursesRunFrom10001To22000()
        {
            // Expects exactly 12000 codes, in order and as longs, from 10001 through 22000.
            Assert.Equal(Enumerable.Range(10001, 12000).Select(code => (long)code), new StudentDataContext().Student.Select(s => s.UniversityCode));
        }

        [Fact]
        public void SessionCourseStoreEditsTheSessionsOwnList()
        {
            StartSession();
            Assert.Equal(Enumerable.Range(10001, 100).Select(code => (long)code), OrderRepository.GetAllRecords().Select(s => s.UniversityCode));

            OrderRepository.Add(new Student { UniversityCode = 1 });
            OrderRepository.Add(new[] { new Student { UniversityCode = 2 }, new Student { UniversityCode = 3 } });
            // Added rows go to the front in the order they are added: 1 first, then 2 and 3 as a
            // batch, which gives 3, 2, 1 ahead of 10001.
            Assert.Equal(new long[] { 3, 2, 1, 10001 }, OrderRepository.GetAllRecords().Take(4).Select(s => s.UniversityCode));

            OrderRepository.Update(new Student { UniversityCode = 10002, Title = "Changed" });
            OrderRepository.Update(new[] { new Student { UniversityCode = 10004, Duration = 5 } });
            Assert.Equal("Changed", OrderRepository.Select(10002).Title);
            Assert.Equal(5, OrderRepository.Select(10004).Duration);
            Assert.Null(OrderRepository.Select(null));
            Assert.Null(OrderRepository.Select(5));

            OrderRepository.Delete(10003);
            OrderRepository.Delete(new[] { new Student { UniversityCode = 1 } });
            OrderRepository.Delete(5);
            Assert.Null(OrderRepository.Select(10003));
            Assert.Null(OrderRepository.Select(1));
            // 100 generated plus 3 added, minus 10003 and 1, gives 101; deleting the absent code 5
            // changes nothing.
            Assert.Equal(101, OrderRepository.GetAllRecords().Count);

            StartSession();
            // The new session holds 100 rows again, so the edits above lived only in the old
            // session.
            Assert.Equal(100, OrderRepository.GetAllRecords().Count);
        }

        [Fact]
        public void MembershipSetUpFailureEndsTheRequest()
        {
            var error = Assert.Throws<TargetInvocationException>(() => new InitializeSimpleMembershipAttribute().OnActionExecuting(null));
            // The set-up failure comes out as an InvalidOperationException wrapped in a
            // TargetInvocationException, and the null context never matters.
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }

        private static void StartSession()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("id", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        }
    }
}
