/*
 * Action filter that prepares the membership store once per application before an action runs. It
 * creates the user-profile database if it does not exist and then points WebSecurity at the
 * UserProfile table. The initializer, flag and lock are static, so every use of the attribute
 * shares them, and LazyInitializer runs the nested constructor under the lock. If the constructor
 * throws, the flag stays unset and the next request tries again.
 */
using System;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using WebMatrix.WebData;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using mvcClassicgrid.Models;

namespace mvcClassicgrid.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class InitializeSimpleMembershipAttribute : ActionFilterAttribute
    {
        private static SimpleMembershipInitializer _initializer;
        private static object _initializerLock = new object();
        private static bool _isInitialized;

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Ensure ASP.NET Simple Membership is initialized only once per app start
            LazyInitializer.EnsureInitialized(ref _initializer, ref _isInitialized, ref _initializerLock);
        }

        private class SimpleMembershipInitializer
        {
            public SimpleMembershipInitializer()
            {
                // A null initializer stops Entity Framework from creating or migrating the
                // database on its own, so only the explicit step below creates it.
                Database.SetInitializer<UsersContext>(null);

                try
                {
                    using (var context = new UsersContext())
                    {
                        if (!context.Database.Exists())
                        {
                            // Create the SimpleMembership database without Entity Framework migration schema
                            ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
                        }
                    }

                    // Maps WebSecurity to the UserProfile table, using UserId as the key column
                    // and UserName as the name column; autoCreateTables creates missing tables.
                    WebSecurity.InitializeDatabaseConnection("DefaultConnection", "UserProfile", "UserId", "UserName", autoCreateTables: true);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("The ASP.NET Simple Membership database could not be initialized. For more information, please see http://go.microsoft.com/fwlink/?LinkId=256588", ex);
                }
            }
        }
    }
}
