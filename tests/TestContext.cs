using System;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Web;
using System.Web.SessionState;
using MySqlConnector;

// The tests share the started site, the database and the process's configuration system: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace eScheduler.Tests
{
    /// <summary>
    /// A request with a session, as the library's managers expect, and rows written straight to the test database.
    /// </summary>
    internal static class TestContext
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=3307;Database=dbo;User ID=escheduler;Password=escheduler";

        static TestContext()
        {
            // Mono's System.Web puts a configuration system of its own in place when the first request is made;
            // outside a web host it finds no application, so the test keeps reading its own app.config.
            FieldInfo configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object clientConfiguration = ConfigurationManager.AppSettings != null ? configSystem.GetValue(null) : null;
            new HttpRequest("", "http://127.0.0.1/", "");
            configSystem.SetValue(null, clientConfiguration);
        }

        public static HttpSessionState SignIn(string user = "tester", string company = "100")
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            HttpSessionStateContainer session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            context.Session["CURRENT_USER"] = user;
            context.Session["CURRENT_COMPANY_ID"] = company;
            context.Session["CURR_USER_ERPDATALANG"] = "en_US";
            context.Session["USER_TIMEZONE_OFFSET"] = "0";
            return context.Session;
        }

        /// <summary>A code no other test uses, so each test makes its own rows.</summary>
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        /// <summary>The first column of the first row of a query (values as @p0, @p1, ...), or null.</summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>Runs one statement; the values go in as @p0, @p1, ...</summary>
        public static void Execute(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
