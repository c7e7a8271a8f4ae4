/*
 * Supplies demo student records and an in-memory store for them in the user's session.
 * StudentDataContext builds a fixed list on every read of its property. OrderRepository copies the
 * first hundred of those records into the ASP.NET session on first use. Its later lookups,
 * inserts, deletes and updates all work on that session list, keyed by UniversityCode. Every
 * repository method goes through GetAllRecords, so each call needs a current HttpContext with
 * session state enabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace mvcClassicgrid.Models
{
    public class Student
    {
        public long UniversityCode { get; set; }
        public string Title { get; set; }
        public int Duration { get; set; }
        public double CourseFees { get; set; }
        public double CGPA { get; set; }

    }
    public class StudentDataContext
    {
        /// <summary>
        /// Builds a new list of 12000 records on each get: 1200 passes over the same ten courses,
        /// with codes running 10001 through 22000 in order. Callers that take only a prefix still
        /// pay for the whole list.
        /// </summary>
        public List<Student> Student
        {
            get
            {             
                List<Student> order = new List<Student> { };
                int baseCode = 10000;
                for (long i = 0; i < 1200; i++)
                {
                    foreach (var curr in new[] {
                        new Student( ) { UniversityCode = baseCode + 1, CourseFees = 2000, CGPA = 7.52, Duration=90,  Title="Distributed Component Architecture"},
                            new Student( ) { UniversityCode = baseCode + 2, CourseFees = 1000, CGPA = 9.55, Duration=60,  Title="Data Structures"},
                            new Student( ) { UniversityCode = baseCode + 3, CourseFees = 1750, CGPA = 9.03, Duration=75,  Title="Neural Networks"},
                            new Student( ) { UniversityCode = baseCode + 4, CourseFees = 2000, CGPA = 8.91, Duration=90,  Title="Genetic Algorithms"},
                            new Student( ) { UniversityCode = baseCode + 5, CourseFees = 1000, CGPA = 9.55, Duration=30,  Title="Grid Computing"},
                            new Student( ) { UniversityCode = baseCode + 6, CourseFees = 2500, CGPA = 9.87, Duration=60,  Title="Cloud Computing"},
                            new Student( ) { UniversityCode = baseCode + 7, CourseFees = 1500, CGPA = 9.75, Duration=90,  Title="Enterprise Computing"},
                            new Student( ) { UniversityCode = baseCode + 8, CourseFees = 1250, CGPA = 9.66, Duration=45,  Title="Mobile Computing"},
                            new Student( ) { UniversityCode = baseCode + 9, CourseFees = 1000, CGPA = 8.33, Duration=60,  Title="WAP and XML"},
                            new Student( ) { UniversityCode = baseCode + 10, CourseFees = 1500, CGPA = 8.66, Duration=75,  Title="Design Patterns"},
                    })
                    {
                        order.Add(curr);
                    }
                    // Moving the base up by ten after each pass keeps the codes unique and
                    // contiguous; for example, the second pass yields 10011 to 10020.
                    baseCode = baseCode + 10;
                }

                return order;
            }



        }
        }
    public class OrderRepository
    {

        public static System.Collections.Generic.IList<Student> GetAllRecords()
        {
            // A missing session entry yields null here, which triggers the one-time fill below.
            IList<Student> orders = (IList<Student>)HttpContext.Current.Session["Student Details"];
            if (orders == null)
            {
                // Copies the first hundred records (codes 10001 to 10100) into new objects and
                // stores the list in session, so later calls in the same session see earlier
                // edits.
                HttpContext.Current.Session["Student Details"] = orders = new StudentDataContext().Student.Take<Student>(100).Select(ord => new Student()
                {
                    UniversityCode = ord.UniversityCode,
                    Title = ord.Title,                 
                    Duration = ord.Duration,
                    CourseFees = ord.CourseFees,
                    CGPA = ord.CGPA
                }).ToList();
            }

            return orders;


        }
        public static void Add(Student order)
        {
            // Inserts at the front, so new records come first. The code is not checked for
            // duplicates, and lookups by code then find the newest record.
            GetAllRecords().Insert(0, order);
        }

        public static void Add(IEnumerable<Student> orders)
        {
            // Each item goes to index 0, so a batch ends up reversed: adding A then B leaves B
            // ahead of A.
            foreach (var order in orders)
                GetAllRecords().Insert(0, order);
        }

        public static Student Select(long? UniversityCode)
        {
            // Returns the first record with the code, or null when none matches; a null argument
            // never equals a stored long, so it also gives null.
            return GetAllRecords().Where(o => o.UniversityCode == UniversityCode).FirstOrDefault();
        }

        public static void Delete(long UniversityCode)
        {
            // Only the first match is removed. When no code matches, Remove gets null and the list
            // is left unchanged.
            var original = GetAllRecords().Where(o => o.UniversityCode == UniversityCode).FirstOrDefault();
            GetAllRecords().Remove(original);
        }

        public static void Delete(IEnumerable<Student> orders)
        {
            foreach (var order in orders)
            {
                // Same rule per item: the first match by code is removed, and items with no match
                // change nothing.
                var original = GetAllRecords().Where(o => o.UniversityCode == order.UniversityCode).FirstOrDefault();
                GetAllRecords().Remove(original);
            }
        }

        public static void Update(Student order)
        {
            // The match is made by code, so the code never changes in effect; the other four
            // fields are copied onto the stored object in place, and a record with no match is
            // ignored rather than added.
            var originalorder = GetAllRecords().Where(o => o.UniversityCode == order.UniversityCode).FirstOrDefault();
            if (originalorder != null)
            {
                originalorder.UniversityCode = order.UniversityCode;               
                originalorder.Title = order.Title;          
                originalorder.Duration = order.Duration;
                originalorder.CourseFees = order.CourseFees;
                originalorder.CGPA = order.CGPA;
            }
        }

        public static void Update(IEnumerable<Student> orders)
        {
            foreach (var order in orders)
            {
                // Same per-item rules as the single update: items with no match are skipped.
                var originalorder = GetAllRecords().Where(o => o.UniversityCode == order.UniversityCode).FirstOrDefault();
                if (originalorder != null)
                {
                    originalorder.UniversityCode = order.UniversityCode;                    
                    originalorder.Title = order.Title;                  
                    originalorder.Duration = order.Duration;
                    originalorder.CourseFees = order.CourseFees;
                    originalorder.CGPA = order.CGPA;
                }
            }
        }
    }
}
