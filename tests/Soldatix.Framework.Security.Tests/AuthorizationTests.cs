/*
 * Checks resource authorization and the admin service's cache functions, each test starting from
 * freshly built data. Most tests sign in through TestDb to get a token, then call SecurityHelper
 * to authorize or list page resources. They read the per-application caches back through
 * SecurityAdminService. Several tests change grants or resources straight in the database to show
 * that cached answers stay until an explicit reload.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soldatix.Framework.Constants;
using Soldatix.Framework.Util;
using Xunit;

namespace Soldatix.Framework.Security.Tests
{
    /// <summary>
    /// Authorization, page resources and the admin service's resource, token and page-cache
    /// functions.
    /// </summary>
    public class AuthorizationTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so this service is never shared between
        /// tests.
        /// </summary>
        private readonly SecurityAdminService _admin = new SecurityAdminService();

        public AuthorizationTests()
        {
            // Runs before every test. The later assertions expect every resource and page cache to
            // be empty right after this.
            TestDb.Fresh();
        }

        [Fact]
        public void Authorize_GrantsThroughRoleDepartmentAncestorDepartmentAndUser()
        {
            // The four resources are reached by four routes: a role of the user, the user's
            // department, an ancestor of that department, and a grant to the user directly.
            string token = TestDb.SignIn();
            Assert.True(SecurityHelper.Authorize(token, "res.role"));
            Assert.True(SecurityHelper.Authorize(token, "res.org"));
            Assert.True(SecurityHelper.Authorize(token, "res.parentorg"));
            Assert.True(SecurityHelper.Authorize(token, "res.user"));
        }

        [Fact]
        public void Authorize_DeniesWithoutGrantUnknownResourceNullArgumentsAndUnknownOrSignedOffToken()
        {
            // This user holds none of those grants, so none of the routes may authorize them.
            string dave = TestDb.SignIn("dave");
            Assert.False(SecurityHelper.Authorize(dave, "res.role"));
            Assert.False(SecurityHelper.Authorize(dave, "res.user"));

            string token = TestDb.SignIn();
            // A resource with no grant and an ID that is not a resource at all are both denied. So
            // are null arguments on either overload and a token that was never issued.
            Assert.False(SecurityHelper.Authorize(token, "res.none"));
            Assert.False(SecurityHelper.Authorize(token, "no.such.resource"));
            Assert.False(SecurityHelper.Authorize(token, null));
            Assert.False(SecurityHelper.Authorize((string)null, "res.role"));
            Assert.False(SecurityHelper.Authorize((ITelePrincipal)null, "res.role"));
            Assert.False(SecurityHelper.Authorize("no-such-token", "res.role"));
            // After Logoff the token is no longer known, so the check fails whatever the grants.
            SecurityHelper.Logoff(dave);
            Assert.False(SecurityHelper.Authorize(dave, "res.parentorg"));
        }

        [Fact]
        public void Authorize_PrincipalOverloadAnswersARepeatedQuestionFromItsOwnCache()
        {
            ITelePrincipal principal;
            // The principal's token is stored in the current flow context before the principal
            // overload is used.
            Assert.True(SecurityHelper.Authenticate("alice", "secret", out principal));
            FlowBox.GetFlowBox().Token = principal.Token;
            Assert.True(SecurityHelper.Authorize(principal, "res.role"));
            Assert.False(SecurityHelper.Authorize(principal, "res.none"));

            // After the grant and a reload, the token overload sees the new grant. The principal
            // keeps its earlier false answer in AuthedResources and returns it again.
            TestDb.Grant(TestDb.App, "res.none", "alice", AuthType.User);
            _admin.ReloadResource("res.none");
            Assert.True(SecurityHelper.Authorize(principal.Token, "res.none"));
            Assert.False(SecurityHelper.Authorize(principal, "res.none"));
            Assert.False((bool)principal.AuthedResources["res.none"]);
        }

        [Fact]
        public void PageResources_ListsPagesAndInnerResources_ThenAnswersFromTheCache()
        {
            TestDb.SignIn();
            // GetInnerResources returns null, not an empty list, for a page without inner
            // resources.
            Assert.Equal(new[] { "page1", "page2" }, SecurityHelper.GetPageResources().OrderBy(p => p));
            Assert.Equal(new[] { "page1.save" }, SecurityHelper.GetInnerResources("page1"));
            Assert.Null(SecurityHelper.GetInnerResources("page2"));

            // Rows added after the first read do not show: the answers come from the cache, so
            // they stay at 2 pages, 1 inner resource and null.
            TestDb.AddResource(TestDb.App, "page3", 0, null, 3);
            TestDb.AddResource(TestDb.App, "page1.print", 1, "page1", 2);
            TestDb.AddResource(TestDb.App, "page2.print", 1, "page2", 1);
            Assert.Equal(2, SecurityHelper.GetPageResources().Count);
            Assert.Single(SecurityHelper.GetInnerResources("page1"));
            Assert.Null(SecurityHelper.GetInnerResources("page2"));
        }

        [Fact]
        public void AdminResources_ShowLoadedGrants_ReloadPicksUpNewGrants_ClearEmptiesTheTable()
        {
            string token = TestDb.SignIn();
            // Before any authorization the table is null. Reloading a resource in that state
            // returns null, for this application and for another one.
            Assert.Null(_admin.GetAppResources());
            Assert.Null(_admin.ReloadResource("res.role"));
            Assert.Null(_admin.ReloadResource("res.other", "OtherApp"));
            // Each Authorize loads its resource into the application's table. A resource without
            // grants is stored too, with null lists.
            SecurityHelper.Authorize(token, "res.role");
            SecurityHelper.Authorize(token, "res.none");
            Hashtable resources = _admin.GetAppResources();
            Assert.Equal(new[] { "admin" }, ((Resource)resources["res.role"]).RoleList);
            Assert.Null(((Resource)resources["res.none"]).RoleList);

            // A grant written straight to the database is not seen until ReloadResource refreshes
            // that one entry.
            TestDb.Grant(TestDb.App, "res.none", "0001", AuthType.Org);
            Assert.False(SecurityHelper.Authorize(token, "res.none"));
            Resource reloaded = _admin.ReloadResource("res.none");
            Assert.Equal(new[] { "0001" }, reloaded.OrgList);
            Assert.True(SecurityHelper.Authorize(token, "res.none"));

            // Clearing leaves an empty table, not null.
            _admin.ClearResources();
            Assert.Empty(_admin.GetAppResources());
        }

        [Fact]
        public void AdminResources_AppIdOverloadsActOnThatApplicationsTable()
        {
            string token = TestDb.SignIn();
            // The other application's rows exist, but its table stays null while only this
            // application is being authorized.
            TestDb.AddResource("OtherApp", "res.other", 1, null, 0);
            TestDb.Grant("OtherApp", "res.other", "admin", AuthType.Role);
            SecurityHelper.Authorize(token, "res.role");
            Assert.Null(_admin.GetAppResources("OtherApp"));

            // Authorize uses the application named in the flow context, so switching it loads the
            // other application's table. The context is switched back before the checks.
            FlowBox.SetFlowBox(new FlowBox("OtherApp", token, "test-client"));
            Assert.True(SecurityHelper.Authorize(token, "res.other"));
            FlowBox.SetFlowBox(new FlowBox(TestDb.App, token, "test-client"));
            Assert.Equal(new[] { "res.other" }, _admin.GetAppResources("OtherApp").Keys.Cast<string>());

            TestDb.Grant("OtherApp", "res.other", "alice", AuthType.User);
            Assert.Equal(new[] { "alice" }, _admin.ReloadResource("res.other", "OtherApp").UserList);
            // Clearing the other application empties only its table. This application's table
            // still holds the one resource loaded earlier.
            _admin.ClearResources("OtherApp");
            Assert.Empty(_admin.GetAppResources("OtherApp"));
            Assert.Single(_admin.GetAppResources());
        }

        [Fact]
        public void AdminTokens_ListSignedInTokensWithPrincipals_DestroyedTokenFailsTheCheck()
        {
            // The token list pairs each signed-in token with its principal.
            string alice = TestDb.SignIn();
            string dave = TestDb.SignIn("dave");
            List<UserToken> tokens = _admin.GetTokenList();
            Assert.Equal("alice", tokens.Single(t => t.Token == alice).Principal.Identity.Name);
            Assert.Equal("dave", tokens.Single(t => t.Token == dave).Principal.Identity.Name);

            // A destroyed token fails authentication and drops out of the list.
            _admin.DestroryToken(alice);
            Assert.False(new AuthenticationProvider().Authenticate(alice));
            Assert.DoesNotContain(_admin.GetTokenList(), t => t.Token == alice);
        }

        [Fact]
        public void AdminPageCaches_NullBeforeLoading_ThenWhatWasLoaded_ReloadsReadTheDatabase()
        {
            TestDb.SignIn();
            // Both page caches are null until something reads them.
            Assert.Null(_admin.GetPageResourcesInCache());
            Assert.Null(_admin.GetInnerResourcesInCache());
            SecurityHelper.GetPageResources();
            SecurityHelper.GetInnerResources("page1");
            Assert.Equal(2, _admin.GetPageResourcesInCache().Count);
            Assert.Equal(new[] { "page1.save" }, (List<string>)_admin.GetInnerResourcesInCache()["page1"]);

            // Reloads read the database again: page3 appears, and page1 has two inner resources,
            // both in the reload result and in the cache.
            TestDb.AddResource(TestDb.App, "page3", 0, null, 3);
            TestDb.AddResource(TestDb.App, "page1.print", 1, "page1", 2);
            _admin.ReloadPageResources();
            Assert.Contains("page3", _admin.GetPageResourcesInCache());
            Assert.Equal(2, _admin.ReloadInnerResources("page1").Count);
            Assert.Equal(2, ((List<string>)_admin.GetInnerResourcesInCache()["page1"]).Count);
        }

        [Fact]
        public void AdminPageCaches_AppIdOverloadsActOnThatApplication()
        {
            TestDb.SignIn();
            TestDb.AddResource("OtherApp", "other.page", 0, null, 1);
            TestDb.AddResource("OtherApp", "other.page.save", 1, "other.page", 1);
            // The other application's caches fill only through its own reloads. Those reloads
            // leave this application's page cache null.
            Assert.Null(_admin.GetPageResourcesInCache("OtherApp"));
            Assert.Null(_admin.GetInnerResourcesInCache("OtherApp"));

            _admin.ReloadPageResources("OtherApp");
            Assert.Equal(new[] { "other.page" }, _admin.GetPageResourcesInCache("OtherApp"));
            Assert.Equal(new[] { "other.page.save" }, _admin.ReloadInnerResources("other.page", "OtherApp"));
            Assert.True(_admin.GetInnerResourcesInCache("OtherApp").Contains("other.page"));
            Assert.Null(_admin.GetPageResourcesInCache());
        }
    }
}
