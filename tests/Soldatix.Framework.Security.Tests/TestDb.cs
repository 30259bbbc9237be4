/*
 * Builds a fresh SQLite security database for each test and seeds the users, departments, roles,
 * resources and grants most tests rely on. Fresh must run first in every test: it sets the
 * process's DataDirectory to a new folder, runs Schema.sql there, empties the shared cache, turns
 * authorization back on and installs a FlowBox with no token. The Add and Grant helpers let a test
 * extend the seed data, and SignIn signs a seeded user in and stores the token in the FlowBox as a
 * host would.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Constants;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Util;
using Xunit;

// One database folder and one set of caches for the whole process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Soldatix.Framework.Security.Tests
{
    /// <summary>
    /// A fresh database made from src/Schema.sql for each test, the data most tests share, and a
    /// FlowBox for the test's application.
    /// </summary>
    internal static class TestDb
    {
        /// <summary>
        /// The application ID the seed data is written under.
        /// </summary>
        public const string App = "TestApp";

        public static void Fresh(string appId = App)
        {
            // A GUID folder under the temp path keeps each test's database apart; the trailing
            // separator lets the file name be appended directly below.
            string dir = Path.Combine(Path.GetTempPath(), "soldatix-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + dir + "Security.db"))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                // Schema.sql is read from the test output folder and run as a single command.
                cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql"));
                cmd.ExecuteNonQuery();
            }
            CacheManager cache = CacheFactory.GetCacheManager();
            // Every cached item is removed so that nothing cached during an earlier test is seen
            // by this one.
            foreach (string key in cache.GetCacheItems().Keys)
                cache.Remove(key);
            // A test may turn authorization off, so each test starts with it on again.
            ConfigHelper.ProcNeedAuthorization = true;
            // The FlowBox token stays null until SignIn stores one.
            FlowBox.SetFlowBox(new FlowBox(appId, null, "test-client"));
            Seed(App);
        }

        /// <summary>
        /// alice (admin, in branch 0002 under head 0001), bob (not valid), carol (no hash), dave (no
        /// links); pages, inner resources and a two-level menu with grants.
        /// </summary>
        private static void Seed(string app)
        {
            new TFrameAppDao().InsertItem(new TFrameAppModel { AppID = app, AppName = "Test" }.CreateOrm());
            foreach (string role in new[] { "admin", "clerk" })
                new TFrameRoleDao().InsertItem(new TFrameRoleModel { AppID = app, RoleID = role }.CreateOrm());
            // "TopOrgParentID" marks 0001 as a top department; 0002 sits under it, so alice,
            // linked to 0002 only, also counts as in 0001.
            AddOrg(app, "0001", "TopOrgParentID");
            AddOrg(app, "0002", "0001");
            AddUser("alice", "secret", true, "E02");
            AddUser("bob", "secret", false, "E04");
            // carol gets no password hash, so no password lets her sign in.
            AddUser("carol", null, true, "E03");
            AddUser("dave", "secret", true, "E01");
            new TFrameUserInRoleDao().InsertItem(new TFrameUserInRoleModel { AppID = app, RoleID = "admin", UserID = "alice" }.CreateOrm());
            new TFrameUserInOrgDao().InsertItem(new TFrameUserInOrgModel { AppID = app, OrgID = "0002", UserID = "alice" }.CreateOrm());

            // Type 0 items are pages and type 1 inner resources; page1.save hangs under page1, and
            // the res.* items have no parent.
            AddResource(app, "page1", 0, null, 1);
            AddResource(app, "page2", 0, null, 2);
            AddResource(app, "page1.save", 1, "page1", 1);
            foreach (string res in new[] { "res.role", "res.parentorg", "res.org", "res.user", "res.none" })
                AddResource(app, res, 1, null, 0);
            // ResourceOrder sets sibling order: m2 (1) before m1 (2) before m3 (3), and m1b (1)
            // before m1a (2).
            AddResource(app, "m1", ResourceType.Menu, "TopMenu", 2);
            AddResource(app, "m2", ResourceType.Menu, "TopMenu", 1);
            AddResource(app, "m3", ResourceType.Menu, "TopMenu", 3);
            AddResource(app, "m1a", ResourceType.Menu, "m1", 2);
            AddResource(app, "m1b", ResourceType.Menu, "m1", 1);

            // res.none, m3 and m1b get no grant, and alice reaches res.parentorg only through her
            // department's parent.
            Grant(app, "res.role", "admin", AuthType.Role);
            Grant(app, "res.parentorg", "0001", AuthType.Org);
            Grant(app, "res.org", "0002", AuthType.Org);
            Grant(app, "res.user", "alice", AuthType.User);
            Grant(app, "m1", "admin", AuthType.Role);
            Grant(app, "m2", "0001", AuthType.Org);
            Grant(app, "m1a", "alice", AuthType.User);
        }

        public static void AddOrg(string app, string org, string parent)
        {
            new TFrameOrgDao().InsertItem(new TFrameOrgModel { AppID = app, OrgID = org, OrgName = org, OrgParent = parent }.CreateOrm());
        }

        public static void AddUser(string user, string password, bool isValid, string employeeId)
        {
            TFrameUserModel model = new TFrameUserModel { UserID = user, UserName = user, EmployeeID = employeeId, IsValid = isValid };
            // Without a password the hash is left unset.
            if (password != null)
                model.Password = CryptographyUtility.GetHashBytes(password);
            new TFrameUserDao().InsertItem(model.CreateOrm());
        }

        public static void AddResource(string app, string id, decimal type, string parent, decimal order)
        {
            new TFrameResourceDao().InsertItem(new TFrameResourceModel
            {
                AppID = app, ResourceID = id, ResourceName = id, ResourceType = type, ResourceParent = parent, ResourceOrder = order
            }.CreateOrm());
        }

        public static void Grant(string app, string resource, string authId, decimal authType)
        {
            new TFrameResourceAuthDao().InsertItem(new TFrameResourceAuthModel
            {
                AppID = app, ResourceID = resource, AuthID = authId, AuthType = authType
            }.CreateOrm());
        }

        /// <summary>
        /// Signs the user in and puts the token in the FlowBox, as a host does.
        /// </summary>
        public static string SignIn(string user = "alice")
        {
            string token;
            // Fails the test when sign-in fails; the password is always "secret", so bob and carol
            // cannot be signed in this way.
            Assert.True(SecurityHelper.Authenticate(user, "secret", out token));
            // Storing the token in the FlowBox is what lets the guard and the token-based helpers
            // see this user.
            FlowBox.GetFlowBox().Token = token;
            return token;
        }
    }
}
