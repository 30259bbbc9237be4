/*
 * Drives sign-in through SecurityHelper and AuthenticationProvider against the TestDb data and
 * checks what a token carries and how long it lives. A successful sign-in yields a token that
 * AuthenticationProvider accepts until Logoff or until the application's online window passes
 * without use, and the principal's roles and departments are those of the application in the
 * FlowBox. The placeholder token sits in the pool and fails the token check, yet it lets a
 * business object's guard pass when authorization is on. The guard tests build TFrameRoleProc,
 * whose constructor raises SysException when the FlowBox or its token does not pass.
 */
using System.Linq;
using System.Threading;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Util;
using Xunit;

namespace Soldatix.Framework.Security.Tests
{
    /// <summary>
    /// Sign-in, token check, sign-off, the placeholder token, the online window and the guard
    /// every business object runs.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// The ID of the shared placeholder token, as it appears in the token list.
        /// </summary>
        private const string Placeholder = "VirtualTokenWithoutAuthentication";

        public SignInTests()
        {
            TestDb.Fresh();
        }

        [Fact]
        public void SignIn_RightPasswordGivesAcceptedToken_WrongPasswordGivesFalse()
        {
            string token;
            // alice's stored hash is of "secret", and TestDb.Fresh makes TestApp the FlowBox
            // application.
            Assert.True(SecurityHelper.Authenticate("alice", "secret", out token));
            Assert.True(new AuthenticationProvider().Authenticate(token));

            string wrong;
            // The comparison is case-sensitive: a capital S is refused, and the out token is null
            // on failure.
            Assert.False(SecurityHelper.Authenticate("alice", "Secret", out wrong));
            Assert.Null(wrong);
        }

        [Fact]
        public void SignIn_PrincipalCarriesRolesDepartmentChainAndClientOfTheFlowBoxApplication()
        {
            ITelePrincipal principal;
            Assert.True(SecurityHelper.Authenticate("alice", "secret", out principal));

            Assert.Equal(new[] { "admin" }, principal.RoleList);
            Assert.True(principal.IsInRole("admin"));
            Assert.False(principal.IsInRole("clerk"));
            Assert.True(principal.IsInOrg("0002"));
            // alice is linked only to 0002, yet IsInOrg also holds for its parent 0001; 0003 was
            // never seeded.
            Assert.True(principal.IsInOrg("0001"));
            Assert.False(principal.IsInOrg("0003"));
            Assert.True(principal.IsUser("alice"));
            // ExtProperty holds the client value given as the FlowBox's third argument.
            Assert.Equal("test-client", principal.ExtProperty);
            Assert.True(new AuthenticationProvider().Authenticate(principal.Token));

            // The same user in another application has none of TestApp's roles or departments.
            FlowBox.SetFlowBox(new FlowBox("OtherApp", null, "other-client"));
            Assert.True(SecurityHelper.Authenticate("alice", "secret", out principal));
            // Roles and departments are looked up per application, and OtherApp has none for
            // alice.
            Assert.Empty(principal.RoleList);
            Assert.False(principal.IsInOrg("0002"));
        }

        [Fact]
        public void SignIn_RefusesInvalidUnknownHashlessAndNullArguments()
        {
            string token;
            // bob is marked not valid, carol has no password hash and nobody is not a user at all;
            // each case, like the null arguments, returns false rather than throwing.
            Assert.False(SecurityHelper.Authenticate("bob", "secret", out token));
            Assert.False(SecurityHelper.Authenticate("carol", "", out token));
            Assert.False(SecurityHelper.Authenticate("nobody", "secret", out token));
            Assert.False(SecurityHelper.Authenticate(null, "secret", out token));
            Assert.False(SecurityHelper.Authenticate("alice", null, out token));
            Assert.Null(token);
        }

        [Fact]
        public void SignIn_WithoutFlowBoxToken_PutsThePlaceholderThereFirst()
        {
            string token;
            Assert.False(SecurityHelper.Authenticate("nobody", "secret", out token));
            // Fresh leaves the FlowBox token null, so even a failed sign-in fills it with the
            // placeholder.
            Assert.Equal(Placeholder, FlowBox.GetFlowBox().Token);

            // A caller's own token is left as it is.
            string signedIn = TestDb.SignIn();
            Assert.True(SecurityHelper.Authenticate("dave", "secret", out token));
            // dave's sign-in succeeds but the FlowBox keeps alice's token, so a host must store a
            // new token itself, as TestDb.SignIn does.
            Assert.Equal(signedIn, FlowBox.GetFlowBox().Token);
        }

        [Fact]
        public void TokenCheck_PassesSignedInToken_FailsNullUnknownAndPlaceholder()
        {
            AuthenticationProvider provider = new AuthenticationProvider();
            Assert.True(provider.Authenticate(TestDb.SignIn()));
            Assert.False(provider.Authenticate((string)null));
            Assert.False(provider.Authenticate("no-such-token"));
            // The placeholder is in the pool, but the token check still refuses it.
            Assert.False(provider.Authenticate(SecurityHelper.GetVirtualTokenWithoutAuthentication()));
        }

        [Fact]
        public void Logoff_ByTokenAndByPrincipal_RemovesTheToken_BlankIsIgnored()
        {
            AuthenticationProvider provider = new AuthenticationProvider();
            string token = TestDb.SignIn();
            SecurityHelper.Logoff(token);
            Assert.False(provider.Authenticate(token));

            // The host clears the FlowBox token it signed off.
            FlowBox.GetFlowBox().Token = null;
            ITelePrincipal principal;
            SecurityHelper.Authenticate("dave", "secret", out principal);
            // The principal overload removes the principal's own token.
            SecurityHelper.Logoff(principal);
            Assert.False(provider.Authenticate(principal.Token));

            // A blank or null token is ignored without an exception.
            SecurityHelper.Logoff("  ");
            SecurityHelper.Logoff((string)null);
        }

        [Fact]
        public void Placeholder_IsAddedOnceAndShared()
        {
            string first = SecurityHelper.GetVirtualTokenWithoutAuthentication();
            string second = SecurityHelper.GetVirtualTokenWithoutAuthentication();
            Assert.Equal(Placeholder, first);
            Assert.Equal(first, second);
            Assert.True(TokenPool.Has(first));
            // Repeated calls reuse the one pool entry, so the token list holds exactly one
            // placeholder.
            Assert.Single(new SecurityAdminService().GetTokenList(), t => t.Token == Placeholder);
        }

        [Fact]
        public void OnlineWindow_UnusedTokenExpires_EachUseRestartsTheWindow()
        {
            // ShortApp's window is 1 s.
            FlowBox.SetFlowBox(new FlowBox("ShortApp", null, "test-client"));
            AuthenticationProvider provider = new AuthenticationProvider();
            string token = TestDb.SignIn();

            // Trace with the 1 s window: 500 ms after sign-in the token passes, and the next 500
            // ms is counted from that use rather than from sign-in; the final 1500 ms wait exceeds
            // the window, so the check fails and the token is gone from the pool as well.
            Thread.Sleep(500);
            Assert.True(provider.Authenticate(token));
            Thread.Sleep(500);
            Assert.True(provider.Authenticate(token));
            Thread.Sleep(1500);
            Assert.False(provider.Authenticate(token));
            Assert.False(TokenPool.Has(token));
        }

        [Fact]
        public void OnlineWindow_NoFlowBoxApplicationOrNoSecuritySettings_RaisesTheModulesError()
        {
            string token;
            SecurityHelper.GetVirtualTokenWithoutAuthentication();
            FlowBox.SetFlowBox(new FlowBox(null, null, "test-client"));
            // With no application in the FlowBox, sign-in throws the module's SysException instead
            // of returning false.
            SysException ex = Assert.Throws<SysException>(() => SecurityHelper.Authenticate("alice", "secret", out token));
            Assert.Equal("未初始化FlowBox！", ex.Message);

            FlowBox.SetFlowBox(new FlowBox("NoSettingsApp", null, "test-client"));
            // NoSettingsApp has no security settings, which raises a different SysException
            // message.
            ex = Assert.Throws<SysException>(() => SecurityHelper.Authenticate("alice", "secret", out token));
            Assert.Equal("安全配置节错误！", ex.Message);
        }

        [Fact]
        public void Guard_WithAuthorizationOn_NeedsATokenInThePool()
        {
            // The FlowBox from Fresh has no token, so the constructor refuses before any method
            // can run.
            SysException ex = Assert.Throws<SysException>(() => new TFrameRoleProc());
            Assert.Equal("没有经过认证的请求！", ex.Message);

            FlowBox.GetFlowBox().Token = "no-such-token";
            ex = Assert.Throws<SysException>(() => new TFrameRoleProc());
            Assert.Equal("没有经过认证的请求！", ex.Message);

            // The placeholder passes the guard even though AuthenticationProvider refuses it.
            FlowBox.GetFlowBox().Token = SecurityHelper.GetVirtualTokenWithoutAuthentication();
            Assert.NotNull(new TFrameRoleProc().GetList(null));
            TestDb.SignIn();
            Assert.NotNull(new TFrameRoleProc().GetList(null));

            FlowBox.SetFlowBox(null);
            // Without a FlowBox the guard raises its own message, distinct from the missing-token
            // one.
            ex = Assert.Throws<SysException>(() => new TFrameRoleProc());
            Assert.Equal("没有初始化FlowBox！", ex.Message);
        }

        [Fact]
        public void Guard_WithAuthorizationOff_LetsAnyCallerThrough()
        {
            ConfigHelper.ProcNeedAuthorization = false;
            // With the switch off the guard is skipped even without a FlowBox; the 2 rows are the
            // admin and clerk roles Seed inserts.
            Assert.Equal(2, new TFrameRoleProc().GetList(null).Count);
            FlowBox.SetFlowBox(null);
            Assert.Equal(2, new TFrameRoleProc().GetList(null).Count);
        }
    }
}
