/*
 * Runs end-to-end tests against the site as a separate process. SiteFixture deletes src/App_Data,
 * runs start.sh from the repository root and polls the home page until it answers. It kills the
 * process when the test class is done. xUnit shares one fixture across all SiteTests, so every
 * test hits the same running site and database. The fixture's own first GET of / is the request
 * that the membership-database test depends on.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace mvcClassicgrid.Tests
{
    /// <summary>
    /// Starts the site as start.sh does, on a fresh App_Data database, and stops it afterwards.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Four directories above the test output directory; the App_Data paths and start.sh's
        /// working directory all depend on it.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private readonly Process site;

        public SiteFixture()
        {
            var data = Path.Combine(Root, "src/App_Data");
            if (Directory.Exists(data))
            {
                // With no SQLite file left over, each run makes the site create its database
                // again.
                Directory.Delete(data, true);
            }
            site = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = Root, UseShellExecute = false });
            // Polls once a second. A WebException is retried while tries is below 60, so there are
            // 61 attempts in all; the last failure, or any other exception, stops the site and
            // rethrows.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    Get("/");
                    return;
                }
                catch (WebException) when (tries < 60)
                {
                    Thread.Sleep(1000);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }

        public string Get(string path)
        {
            // WebClient throws WebException on error status codes as well as on refused
            // connections, so the polling loop also retries while the site answers with errors.
            return new WebClient().DownloadString("http://127.0.0.1:8080" + path);
        }

        public string Post(string path, NameValueCollection values)
        {
            return Encoding.UTF8.GetString(new WebClient().UploadValues("http://127.0.0.1:8080" + path, values));
        }

        public void Dispose()
        {
            // kill sends SIGTERM to the bash process; waiting on both makes sure the site is gone
            // before the next run deletes App_Data.
            Process.Start("kill", site.Id.ToString()).WaitForExit();
            site.WaitForExit();
        }
    }

    public class SiteTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture site;

        public SiteTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void HomePagesShowTheirMessages()
        {
            Assert.Contains("Modify this template to jump-start your ASP.NET MVC application.", site.Get("/"));
            Assert.Contains("Your app description page.", site.Get("/Home/About"));
            Assert.Contains("Your contact page.", site.Get("/Home/Contact"));
        }

        [Fact]
        public void FirstRequestCreatesTheMembershipDatabase()
        {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(SiteFixture.Root, "src/App_Data/mvcClassicgrid.sqlite")))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "SELECT [UserId], [UserName] FROM [UserProfile]; SELECT [UserId], [Password] FROM [webpages_Membership]";
                // Running both SELECTs only checks that both tables and their named columns exist;
                // if one is missing, the command throws.
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void GridPageShowsTheFirstPage()
        {
            var page = site.Get("/Grid/GridFeatures");
            Assert.Contains("<h2>Grid</h2>", page);
            Assert.Contains("<td>10001</td>", page);
            Assert.Contains("<td>10005</td>", page);
            // The rendered page holds only the first five rows, 10001 to 10005.
            Assert.DoesNotContain("10006", page);
        }

        [Fact]
        public void GridPagingAnswersThePageAndTheTotal()
        {
            var page = site.Post("/Grid/GridFeatures", new NameValueCollection { { "StartIndex", "5" }, { "PageSize", "5" } });
            Assert.Contains("\"UniversityCode\":10006", page);
            Assert.Contains("\"UniversityCode\":10010", page);
            Assert.DoesNotContain("10005", page);
            // StartIndex 5 with PageSize 5 returns rows 10006 to 10010, and a count of 10 shows
            // that the grid's source has ten rows.
            Assert.Contains("\"count\":10", page);

            // With no paging values posted, the whole list comes back.
            var all = site.Post("/Grid/GridFeatures", new NameValueCollection());
            Assert.Contains("\"UniversityCode\":10001", all);
            Assert.Contains("\"UniversityCode\":10010", all);
        }
    }
}
