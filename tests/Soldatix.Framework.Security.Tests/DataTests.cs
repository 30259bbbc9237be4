/*
 * Exercises the security module's data procs and DAOs against freshly seeded data, signing in
 * before each test. Procs wrap a model and carry the rules: they refuse deletes that would leave
 * departments, roles, resources or staff behind, and they number departments per application. The
 * DAOs are tested directly for column round trips, filtered lists and partial updates. One test
 * runs several procs on a shared ITrans to show that commit keeps every change and rollback
 * discards every change. Expected counts and orders follow from the seeded rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Base;
using Soldatix.Framework.Constants;
using Soldatix.Framework.DataAccess.DB;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.BLL.Proc;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.DAL.Orm;
using Soldatix.Framework.Security.Helper;
using Xunit;

namespace Soldatix.Framework.Security.Tests
{
    /// <summary>
    /// The data-management procs, transactions and DAOs.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// Shorthand for the seeded application's ID.
        /// </summary>
        private const string App = TestDb.App;

        public DataTests()
        {
            TestDb.Fresh();
            TestDb.SignIn();
        }

        /// <summary>
        /// Builds a one-condition filter, name = value, with the third argument left null.
        /// </summary>
        private static List<CndModel> where(string name, object value)
        {
            return new List<CndModel> { new CndModel(name, "=", null, value) };
        }

        /// <summary>
        /// Projects users to their IDs so that list order can be compared exactly.
        /// </summary>
        private static string[] users(List<TFrameUserModel> list)
        {
            return list.Select(u => u.UserID).ToArray();
        }

        [Fact]
        public void Apps_AreAddedReadListedModifiedAndRemoved()
        {
            // Each step uses a new proc built from a model that holds at least the key. The list
            // count of 2 is the seeded application plus this one.
            Assert.True(new TFrameAppProc(new TFrameAppModel { AppID = "App2", AppName = "Two" }).AddModel());
            Assert.Equal("Two", new TFrameAppProc(new TFrameAppModel { AppID = "App2" }).GetModel().AppName);
            Assert.Equal(2, new TFrameAppProc().GetList(null).Count);

            new TFrameAppProc(new TFrameAppModel { AppID = "App2", AppName = "Zwei" }).ModifyModel();
            Assert.Equal("Zwei", new TFrameAppProc().GetList(where("AppID", "App2")).Single().AppName);

            new TFrameAppProc(new TFrameAppModel { AppID = "App2" }).RemoveModel();
            Assert.Null(new TFrameAppProc(new TFrameAppModel { AppID = "App2" }).GetModel());
        }

        [Fact]
        public void Apps_RemoveIsRefusedWhileTheAppHasDepartmentsRolesOrResources()
        {
            // The seeded application has 2 departments, 2 roles and 13 resources. Its removal
            // fails with the departments message, so that check comes before the other two.
            TFrameAppProc proc = new TFrameAppProc(new TFrameAppModel { AppID = App });
            Assert.Equal(2, proc.GetOrgs().Count);
            Assert.Equal(2, proc.GetRoles().Count);
            Assert.Equal(13, proc.GetResources().Count);
            Assert.Equal("该应用中已定义组织机构信息，请先删除组织机构！", Assert.Throws<SysException>(() => proc.RemoveModel()).Message);

            // An application with only a role, and one with only a resource, each get their own
            // message. The final count of 3 shows that no refused removal deleted the application
            // row.
            new TFrameAppDao().InsertItem(new TFrameAppModel { AppID = "RoleApp" }.CreateOrm());
            new TFrameRoleDao().InsertItem(new TFrameRoleModel { AppID = "RoleApp", RoleID = "r" }.CreateOrm());
            Assert.Equal("该应用中已定义角色信息，请先删除角色！",
                Assert.Throws<SysException>(() => new TFrameAppProc(new TFrameAppModel { AppID = "RoleApp" }).RemoveModel()).Message);

            new TFrameAppDao().InsertItem(new TFrameAppModel { AppID = "ResApp" }.CreateOrm());
            TestDb.AddResource("ResApp", "r", 0, null, 0);
            Assert.Equal("该应用中已定义资源信息，请先删除资源！",
                Assert.Throws<SysException>(() => new TFrameAppProc(new TFrameAppModel { AppID = "ResApp" }).RemoveModel()).Message);

            Assert.Equal(3, new TFrameAppProc().GetList(null).Count);
        }

        [Fact]
        public void Departments_AreNumberedPerAppAndFollowTheirParents()
        {
            // Department IDs are zero-padded sequence numbers per application, and AddModel sets
            // them on the model. App2's first two get 0001 and 0002, while the seeded application,
            // which already has two, gets 0003.
            TFrameOrgModel first = new TFrameOrgModel { AppID = "App2", OrgName = "first", OrgParent = "TopOrgParentID" };
            new TFrameOrgProc(first).AddModel();
            TFrameOrgModel second = new TFrameOrgModel { AppID = "App2", OrgName = "second", OrgParent = "0001" };
            new TFrameOrgProc(second).AddModel();
            Assert.Equal("0001", first.OrgID);
            Assert.Equal("0002", second.OrgID);
            TFrameOrgModel third = new TFrameOrgModel { AppID = App, OrgName = "third", OrgParent = "0001" };
            new TFrameOrgProc(third).AddModel();
            Assert.Equal("0003", third.OrgID);

            // A department whose parent is TopOrgParentID has no parent, so GetParent gives null.
            // GetChildren lists the direct children.
            Assert.Equal("0001", new TFrameOrgProc(second).GetParent().OrgID);
            Assert.Null(new TFrameOrgProc(first).GetParent());
            Assert.Equal(new[] { "0002" }, new TFrameOrgProc(first).GetChildren().Select(o => o.OrgID));

            // The rename is read back through a new proc that holds only the key.
            second.OrgName = "renamed";
            new TFrameOrgProc(second).ModifyModel();
            Assert.Equal("renamed", new TFrameOrgProc(new TFrameOrgModel { AppID = "App2", OrgID = "0002" }).GetModel().OrgName);
        }

        [Fact]
        public void Departments_RemoveIsRefusedWithSubDepartmentsOrStaff()
        {
            // Department 0001 has a sub-department and 0002 has a member. Each refusal leaves the
            // row in place.
            TFrameOrgProc head = new TFrameOrgProc(new TFrameOrgModel { AppID = App, OrgID = "0001" });
            Assert.Equal("该部门存在下级部门，请先删除下级部门！", Assert.Throws<SysException>(() => head.RemoveModel()).Message);
            TFrameOrgProc branch = new TFrameOrgProc(new TFrameOrgModel { AppID = App, OrgID = "0002" });
            Assert.Equal("该部门存在人员，请先删除部门中的人员！", Assert.Throws<SysException>(() => branch.RemoveModel()).Message);
            Assert.NotNull(branch.GetModel());

            // Once the member's link is removed, the same department can be removed.
            new TFrameUserInOrgProc(new TFrameUserInOrgModel { AppID = App, OrgID = "0002", UserID = "alice" }).RemoveModel();
            branch.RemoveModel();
            Assert.Null(new TFrameOrgProc(new TFrameOrgModel { AppID = App, OrgID = "0002" }).GetModel());
        }

        [Fact]
        public void Grants_AreWrittenAndReadBack_AndSplitByAuthType()
        {
            // A grant is keyed by application, resource, holder ID and type. Modify updates the
            // audit field, which is then read back by that full key.
            TFrameResourceAuthModel grant = new TFrameResourceAuthModel { AppID = App, ResourceID = "res.none", AuthID = "clerk", AuthType = AuthType.Role };
            new TFrameResourceAuthProc(grant).AddModel();
            grant.R_RECORD_UPDATE_USER = "admin";
            new TFrameResourceAuthProc(grant).ModifyModel();
            Assert.Equal("admin", new TFrameResourceAuthProc(new TFrameResourceAuthModel { AppID = App, ResourceID = "res.none", AuthID = "clerk", AuthType = AuthType.Role }).GetModel().R_RECORD_UPDATE_USER);
            // With one grant of each type, GetRoles, GetOrgs and GetUsers each return exactly
            // their own, and the plain list returns all 3.
            TestDb.Grant(App, "res.none", "0001", AuthType.Org);
            TestDb.Grant(App, "res.none", "dave", AuthType.User);

            TFrameResourceAuthProc proc = new TFrameResourceAuthProc();
            Assert.Equal("clerk", proc.GetRoles(App, "res.none").Single().AuthID);
            Assert.Equal("0001", proc.GetOrgs(App, "res.none").Single().AuthID);
            Assert.Equal("dave", proc.GetUsers(App, "res.none").Single().AuthID);
            Assert.Equal(3, proc.GetList(where("ResourceID", "res.none")).Count);

            new TFrameResourceAuthProc(grant).RemoveModel();
            Assert.Empty(proc.GetRoles(App, "res.none"));
        }

        [Fact]
        public void UserLinks_AreWrittenAndReadBack()
        {
            // Department and role links go through the same add, modify, read and remove cycle.
            // The department list of 2 is this new link plus the one seeded link.
            TFrameUserInOrgModel inOrg = new TFrameUserInOrgModel { AppID = App, OrgID = "0001", UserID = "dave" };
            new TFrameUserInOrgProc(inOrg).AddModel();
            inOrg.R_RECORD_CREATE_USER = "admin";
            new TFrameUserInOrgProc(inOrg).ModifyModel();
            Assert.Equal("admin", new TFrameUserInOrgProc(new TFrameUserInOrgModel { AppID = App, OrgID = "0001", UserID = "dave" }).GetModel().R_RECORD_CREATE_USER);
            Assert.Equal(2, new TFrameUserInOrgProc().GetList(where("AppID", App)).Count);
            new TFrameUserInOrgProc(inOrg).RemoveModel();
            Assert.Null(new TFrameUserInOrgProc(inOrg).GetModel());

            TFrameUserInRoleModel inRole = new TFrameUserInRoleModel { AppID = App, RoleID = "clerk", UserID = "dave" };
            new TFrameUserInRoleProc(inRole).AddModel();
            inRole.R_RECORD_CREATE_USER = "admin";
            new TFrameUserInRoleProc(inRole).ModifyModel();
            Assert.Equal("admin", new TFrameUserInRoleProc(new TFrameUserInRoleModel { AppID = App, RoleID = "clerk", UserID = "dave" }).GetModel().R_RECORD_CREATE_USER);
            Assert.Equal(new[] { "clerk" }, new TFrameUserInRoleProc().GetList(where("UserID", "dave")).Select(r => r.RoleID));
            new TFrameUserInRoleProc(inRole).RemoveModel();
            Assert.Null(new TFrameUserInRoleProc(inRole).GetModel());
        }

        [Fact]
        public void Users_AreWrittenAndReadBack_GetUserByIdFindsOnlyValidUsers()
        {
            // A user is keyed by UserID alone and goes through the same add, modify, read and
            // remove cycle.
            TFrameUserModel eve = new TFrameUserModel { UserID = "eve", UserName = "Eve", IsValid = true };
            new TFrameUserProc(eve).AddModel();
            eve.UserName = "Eva";
            new TFrameUserProc(eve).ModifyModel();
            Assert.Equal("Eva", new TFrameUserProc(new TFrameUserModel { UserID = "eve" }).GetModel().UserName);
            new TFrameUserProc(eve).RemoveModel();
            Assert.Null(new TFrameUserProc(new TFrameUserModel { UserID = "eve" }).GetModel());

            // GetUserByID returns only valid users. Both a seeded user who appears in the lists
            // below but is not valid, and an unknown ID, give null.
            TFrameUserProc proc = new TFrameUserProc();
            Assert.Equal("alice", proc.GetUserByID("alice").UserID);
            Assert.Null(proc.GetUserByID("bob"));
            Assert.Null(proc.GetUserByID("nobody"));
        }

        [Fact]
        public void Users_ListMethodsSplitUsersByGrantRoleAndDepartment()
        {
            // Each pair splits all users into those with and those without a grant, a role or a
            // department membership, and the "not" lists come back in the order asserted. The
            // first argument adds filters: IsValid = 1 drops the invalid user, and an EmployeeID
            // match narrows the result to one user.
            TFrameUserProc proc = new TFrameUserProc();
            Assert.Equal(new[] { "alice" }, users(proc.GetAuthed(null, App, "res.user")));
            Assert.Equal(new[] { "dave", "carol", "bob" }, users(proc.GetNotAuthed(null, App, "res.user")));
            Assert.Equal(new[] { "alice" }, users(proc.GetInRole(null, App, "admin")));
            Assert.Equal(new[] { "dave", "carol", "bob" }, users(proc.GetNotInRole(null, App, "admin")));
            Assert.Equal(new[] { "alice" }, users(proc.GetInOrg(null, App, "0002")));
            Assert.Equal(new[] { "dave", "carol" }, users(proc.GetNotInOrg(where("IsValid", 1), App, "0002")));
            Assert.Equal(new[] { "dave" }, users(proc.GetNotAuthed(where("EmployeeID", "E01"), App, "res.user")));
        }

        [Fact]
        public void Users_OrgAndRoleMethodsSplitTheAppsDepartmentsAndRolesForTheModelUser()
        {
            // These calls split the application's departments and roles into the model user's and
            // the rest. In another application the user has no roles.
            TFrameUserProc alice = new TFrameUserProc(new TFrameUserModel { UserID = "alice" });
            Assert.Equal(new[] { "0002" }, alice.GetUserOrg(App).Select(o => o.OrgID));
            Assert.Equal(new[] { "0001" }, alice.GetNotUserOrg(App).Select(o => o.OrgID));
            Assert.Equal(new[] { "admin" }, alice.GetUserRole(App).Select(r => r.RoleID));
            Assert.Equal(new[] { "clerk" }, alice.GetNotUserRole(App).Select(r => r.RoleID));
            Assert.Empty(alice.GetUserRole("OtherApp"));
        }

        [Fact]
        public void RolesAndResources_AreRead()
        {
            // Roles are sorted before comparing, so list order is not part of the check.
            Assert.Equal(new[] { "admin", "clerk" }, new TFrameRoleProc().GetList(where("AppID", App)).Select(r => r.RoleID).OrderBy(r => r));
            TFrameResourceModel page = new TFrameResourceProc(new TFrameResourceModel { AppID = App, ResourceID = "page1" }).GetModel();
            // ResourceType comes back as a decimal, and pages have type 0. The key includes AppID,
            // so the same resource ID in another application is not found.
            Assert.Equal(0m, page.ResourceType);
            Assert.Null(new TFrameResourceProc(new TFrameResourceModel { AppID = "OtherApp", ResourceID = "page1" }).GetModel());
            Assert.Equal(2, new TFrameResourceProc().GetList(where("ResourceType", 0)).Count);
            // GetChildren filters by both parent and type, so type 0 under m1 gives nothing even
            // though m1 has menu children.
            Assert.Equal(new[] { "m1b", "m1a" }, new TFrameResourceProc().GetChildren(App, "m1", ResourceType.Menu).Select(r => r.ResourceID));
            Assert.Empty(new TFrameResourceProc().GetChildren(App, "m1", 0));
        }

        [Fact]
        public void Transactions_CommittedChangesStay_RolledBackChangesAreGone()
        {
            // All procs share one ITrans, so the application row, both departments and the user
            // change are committed together. Departments added inside the transaction still get
            // 0001 and 0002 for the new application.
            ITrans trans = DAHelper.GetOleDbTrans();
            new TFrameAppProc(new TFrameAppModel { AppID = "Kept" }).AddModel(trans);
            TFrameOrgModel first = new TFrameOrgModel { AppID = "Kept", OrgName = "first", OrgParent = "TopOrgParentID" };
            TFrameOrgModel second = new TFrameOrgModel { AppID = "Kept", OrgName = "second", OrgParent = "TopOrgParentID" };
            new TFrameOrgProc(first).AddModel(trans);
            new TFrameOrgProc(second).AddModel(trans);
            new TFrameUserProc(new TFrameUserModel { UserID = "dave", UserName = "David", IsValid = true }).ModifyModel(trans);
            trans.Commit();
            Assert.NotNull(new TFrameAppProc(new TFrameAppModel { AppID = "Kept" }).GetModel());
            Assert.Equal(new[] { "0001", "0002" }, new[] { first.OrgID, second.OrgID });
            Assert.Equal(2, new TFrameOrgProc().GetList(where("AppID", "Kept")).Count);
            Assert.Equal("David", new TFrameUserProc(new TFrameUserModel { UserID = "dave" }).GetModel().UserName);

            // A fresh transaction is taken for the second half. Rollback undoes both the insert
            // and the delete.
            trans = DAHelper.GetOleDbTrans();
            new TFrameAppProc(new TFrameAppModel { AppID = "Gone" }).AddModel(trans);
            new TFrameUserInRoleProc(new TFrameUserInRoleModel { AppID = App, RoleID = "admin", UserID = "alice" }).RemoveModel(trans);
            trans.Rollback();
            Assert.Null(new TFrameAppProc(new TFrameAppModel { AppID = "Gone" }).GetModel());
            Assert.NotNull(new TFrameUserInRoleProc(new TFrameUserInRoleModel { AppID = App, RoleID = "admin", UserID = "alice" }).GetModel());
        }

        [Fact]
        public void Daos_RoundTripEveryColumn()
        {
            // The timestamp carries milliseconds, so an exact match shows dates survive the round
            // trip without losing precision.
            DateTime created = new DateTime(2026, 12, 14, 8, 30, 15, 250);
            TFrameUserModel user = new TFrameUserModel
            {
                UserID = "frank", UserName = "Frank", Password = new byte[] { 0, 1, 254, 255 }, EmployeeID = "E09", UserDesc = "desc",
                IsValid = true, R_RECORD_CREATE_DATE = created, R_RECORD_CREATE_USER = "c", R_RECORD_UPDATE_DATE = created.AddDays(1), R_RECORD_UPDATE_USER = "u"
            };
            TFrameUserDao dao = new TFrameUserDao();
            // Insert, then select by key. FetchValue copies the ORM's columns into an empty model
            // so that every column, including the binary password, can be compared.
            dao.InsertItem(user.CreateOrm());
            TFrameUserModel back = (TFrameUserModel)((TFrameUserOrm)dao.SelectItem(new TFrameUserModel { UserID = "frank" }.CreateOrm())).FetchValue(new TFrameUserModel());
            Assert.Equal(new object[] { "frank", "Frank", user.Password, "E09", "desc", true, created, "c", created.AddDays(1), "u" },
                new object[] { back.UserID, back.UserName, back.Password, back.EmployeeID, back.UserDesc, back.IsValid, back.R_RECORD_CREATE_DATE, back.R_RECORD_CREATE_USER, back.R_RECORD_UPDATE_DATE, back.R_RECORD_UPDATE_USER });

            TFrameResourceModel resource = new TFrameResourceModel
            {
                AppID = App, ResourceID = "full", ResourceName = "n", ResourceDesc = "d", ResourceType = 1, ResourceIcon = "i", ResourceParent = "p",
                ResourceCommand = "c", ResourceTarget = "t", ResourceOrder = 2.5m, R_RECORD_CREATE_DATE = created, R_RECORD_CREATE_USER = "cu", R_RECORD_UPDATE_DATE = created, R_RECORD_UPDATE_USER = "uu"
            };
            new TFrameResourceDao().InsertItem(resource.CreateOrm());
            // GetList accepts an OleDbItem with positional parameters or a plain filter string;
            // the DAOs below use both forms.
            OleDbItem byId = new OleDbItem("RESOURCEID = ?");
            byId.AddPar("RESOURCEID", "full");
            TFrameResourceModel r = new TFrameResourceDao().GetList(byId).Single();
            Assert.Equal(new object[] { App, "full", "n", "d", 1m, "i", "p", "c", "t", 2.5m, created, "cu", created, "uu" },
                new object[] { r.AppID, r.ResourceID, r.ResourceName, r.ResourceDesc, r.ResourceType, r.ResourceIcon, r.ResourceParent, r.ResourceCommand, r.ResourceTarget, r.ResourceOrder, r.R_RECORD_CREATE_DATE, r.R_RECORD_CREATE_USER, r.R_RECORD_UPDATE_DATE, r.R_RECORD_UPDATE_USER });

            new TFrameOrgDao().InsertItem(new TFrameOrgModel { AppID = App, OrgID = "0009", OrgName = "o", OrgDesc = "d", OrgParent = "0001", OrgOrder = 7, R_RECORD_CREATE_DATE = created }.CreateOrm());
            TFrameOrgModel org = new TFrameOrgDao().GetList("ORGID = '0009'").Single();
            // OrgOrder is read back as the decimal 7m, just as ResourceOrder above kept 2.5m with
            // its fraction.
            Assert.Equal(new object[] { "o", "d", "0001", 7m, created }, new object[] { org.OrgName, org.OrgDesc, org.OrgParent, org.OrgOrder, org.R_RECORD_CREATE_DATE });
            TFrameRoleModel role = new TFrameRoleDao().GetList("ROLEID = 'admin'").Single();
            Assert.Equal(App, role.AppID);
            Assert.Equal(AuthType.Org, new TFrameResourceAuthDao().GetList("RESOURCEID = 'res.org'").Single().AuthType);
            // An empty filter returns every row, and the seeded data holds one application.
            Assert.Equal("Test", new TFrameAppDao().GetList("").Single().AppName);
            Assert.Equal("alice", new TFrameUserInRoleDao().GetList("ROLEID = 'admin'").Single().UserID);
            Assert.Equal("0002", new TFrameUserInOrgDao().GetList(new OleDbItem("USERID = 'alice'")).Single().OrgID);
        }

        [Fact]
        public void Daos_UpdateWritesOnlyFlaggedNonKeyColumns_DeleteRemovesByKey()
        {
            TFrameUserModel change = new TFrameUserModel { UserID = "dave", UserName = "David", EmployeeID = "X" };
            // The "*" entry switches every column off and the next entry switches UserName back
            // on, so only the name is written. EmployeeID, IsValid and Password keep their stored
            // values.
            change.NeedUpdateList = new List<BaseField> { new BaseField("*", false), new BaseField("UserName", true) };
            TFrameUserDao dao = new TFrameUserDao();
            Assert.Equal(1, dao.UpdateItem(change.CreateOrm()));
            TFrameUserModel dave = new TFrameUserProc(new TFrameUserModel { UserID = "dave" }).GetModel();
            Assert.Equal("David", dave.UserName);
            Assert.Equal("E01", dave.EmployeeID);
            Assert.True(dave.IsValid);
            Assert.NotNull(dave.Password);

            // Delete needs only the key. Afterwards SelectItem gives null, and a null filter lists
            // the remaining 3 users.
            Assert.Equal(1, dao.DeleteItem(new TFrameUserModel { UserID = "dave" }.CreateOrm()));
            Assert.Null(dao.SelectItem(new TFrameUserModel { UserID = "dave" }.CreateOrm()));
            Assert.Equal(3, dao.GetList((string)null).Count);
        }
    }
}
