using System;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Web;
using System.Web.Http;
using System.Web.Routing;

namespace HelloWorld
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // Mono's System.Data.Entity lacks its EDM schema resources; EntityFramework.dll holds them under the same names
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
                args.Name.StartsWith("System.Data.Resources.") ? Assembly.Load("EntityFramework") : null;

            // SQLite's INTEGER keys are read as Int64, the model's keys are Int32
            SQLiteConnection.Changed += (sender, args) =>
            {
                var connection = sender as SQLiteConnection;
                if (args.EventType != SQLiteConnectionEventType.Opened || connection == null) return;
                connection.Flags |= SQLiteConnectionFlags.UseConnectionTypes;
                connection.AddTypeMapping("INTEGER", DbType.Int32, false);
            };

            WebApiConfig.Register(GlobalConfiguration.Configuration);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
