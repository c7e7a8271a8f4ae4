// Stand-in for WebMatrix.WebData's WebSecurity, which no package registry here serves: only
// InitializeDatabaseConnection, doing its work through WebMatrix.Data.
using WebMatrix.Data;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        /// <summary>
        /// Opens the named connection; with autoCreateTables, creates the user table and the
        /// membership table when absent. Then queries the user table's two named columns, which
        /// throws when the table or a column is wrong.
        /// </summary>
        public static void InitializeDatabaseConnection(string connectionStringName, string userTableName, string userIdColumn, string userNameColumn, bool autoCreateTables)
        {
            using (var db = Database.Open(connectionStringName))
            {
                if (autoCreateTables)
                {
                    db.Execute(string.Format("CREATE TABLE IF NOT EXISTS [{0}] ([{1}] INTEGER PRIMARY KEY, [{2}] TEXT)", userTableName, userIdColumn, userNameColumn));
                    db.Execute("CREATE TABLE IF NOT EXISTS [webpages_Membership] ([UserId] INTEGER PRIMARY KEY, [Password] TEXT)");
                }
                db.Query(string.Format("SELECT [{0}], [{1}] FROM [{2}] LIMIT 1", userIdColumn, userNameColumn, userTableName));
            }
        }
    }
}
