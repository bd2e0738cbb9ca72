using System;
using System.Data.Linq;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using LorveRel.Api;
using LorveRel.BusinessRules;
using LorveRel.Data;

namespace LorveRel.Example
{
    /// <summary>
    /// The web host's part: fresh databases with their seed rows, the plug-ins' API, and the session
    /// of the signed-in member. The connection strings and the provider come from the .config.
    /// </summary>
    public static class Host
    {
        public static void Start()
        {
            // The site runs in zh-CN, as its web.config's globalization culture says.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("zh-CN");
            Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            LorveRelAppPool.Instance.SetApiHelper(ApiHelper.Instance);
            CreateDatabase(LorveRelDataContext.Instance, "LorveRelData.seed.sql");
            CreateDatabase(new LorveRel.Application.Vote.LorveRelVoteDataContext(), null);
            CreateDatabase(new LorveRel.Application.WebCast.GarmeZaDataContext(), null);
        }

        private static void CreateDatabase(DataContext db, string seedFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(db.Connection.DataSource)));
            if (db.DatabaseExists())
            {
                db.DeleteDatabase();
            }
            db.CreateDatabase();
            if (seedFile != null)
            {
                string seed = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, seedFile));
                foreach (string statement in seed.Split(';'))
                {
                    if (statement.Trim().Length > 0)
                    {
                        db.ExecuteCommand(statement);
                    }
                }
            }
        }

        /// <summary>
        /// A new request for the given query string, with a session holding the member's id.
        /// </summary>
        public static void SignIn(string userId, string query = "")
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            context.Session["UserId"] = userId;
        }
    }
}
