/*
 * Builds a demo SQLite database, fills it with one app, two roles, two departments, two users and
 * a small tree of resources and menus, then calls the security API against that data. Main has a
 * fixed order. The schema comes first. The rows follow. The flow box is registered before any
 * authentication. Zhang's token is then stored on the flow box and passed to every later call. The
 * token list and the logoff check come last, so they show the state that the earlier calls left
 * behind.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Soldatix.Framework.Configuration;
using Soldatix.Framework.Constants;
using Soldatix.Framework.Security;
using Soldatix.Framework.Security.BLL.Model;
using Soldatix.Framework.Security.DAL.Dao;
using Soldatix.Framework.Security.UIMenu;
using Soldatix.Framework.Util;

namespace Soldatix.Framework.Security.Example
{
    /// <summary>
    /// 示例宿主：建库、存入数据、登录、授权、菜单、注销
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Stored as the AppID of every app, role, department, resource and grant row inserted
        /// below, and passed to the flow box, so all of them belong to one application.
        /// </summary>
        private const string App = "SoldatixDemo";

        public static void Main()
        {
            CreateDatabase();
            StoreData();

            FlowBox.SetFlowBox(new FlowBox(App, null, "example-client"));
            string token;
            // The three logins differ in one way each. The first has a wrong password for a valid
            // user. The second has the right password for li, whose row has IsValid set to false.
            // The third is the only correct pair, and its token is the one kept.
            Console.WriteLine("wrong password: " + SecurityHelper.Authenticate("zhang", "wrong", out token));
            Console.WriteLine("invalid user:   " + SecurityHelper.Authenticate("li", "123456", out token));
            Console.WriteLine("zhang:          " + SecurityHelper.Authenticate("zhang", "123456", out token));
            FlowBox.GetFlowBox().Token = token;

            Console.WriteLine("Authorize order.edit (role grant):         " + SecurityHelper.Authorize(token, "order.edit"));
            // Zhang has no grant on order.view. Its only grant goes to department 0001, the
            // OrgParent of zhang's department 0002.
            Console.WriteLine("Authorize order.view (parent department):  " + SecurityHelper.Authorize(token, "order.view"));
            // No grant row names order.delete.
            Console.WriteLine("Authorize order.delete (no grant):         " + SecurityHelper.Authorize(token, "order.delete"));
            Console.WriteLine("pages: " + string.Join(", ", SecurityHelper.GetPageResources()));
            Console.WriteLine("inner resources of order.aspx: " + string.Join(", ", SecurityHelper.GetInnerResources("order.aspx")));

            Console.WriteLine("authorized menu:");
            // In the demo data, menu.sales is granted to department 0001 and menu.orders to the
            // manager role. Menu.reports has no grant, and menu.admin is granted only to clerk,
            // which is li's role.
            Print(MenuHelper.GetAuthorizedMenu(token), 1);

            Console.WriteLine("tokens:");
            // A token whose Principal is null is printed as a placeholder instead of a user name.
            foreach (UserToken ut in new SecurityAdminService().GetTokenList())
                Console.WriteLine("  " + ut.Token + " " + (ut.Principal == null ? "(placeholder)" : ut.Principal.Identity.Name));

            SecurityHelper.Logoff(token);
            // Authenticates the logged-off token again, so the printed value shows what the
            // provider reports for it after Logoff.
            Console.WriteLine("token after logoff: " + new AuthenticationProvider().Authenticate(token));
        }

        /// <summary>
        /// 在设置文件指定的位置用src/Schema.sql新建数据库
        /// </summary>
        private static void CreateDatabase()
        {
            // The same configured connection string names both the file that is deleted and the
            // database that is created.
            string connectionString = ConfigHelper.GetDataSource().ConnectionString;
            // Removes any earlier database so every run starts empty; File.Delete does nothing
            // when the file does not exist.
            File.Delete(new SqliteConnectionStringBuilder(connectionString).DataSource);
            using (SqliteConnection conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                // Schema.sql is read from the output directory and run as a single command, so all
                // of its statements run on one open connection.
                cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        private static void StoreData()
        {
            // Rows refer to each other only through ID strings. Roles and departments carry App,
            // user-role and user-department rows carry a UserID from the user rows, and 0002 names
            // 0001 as its OrgParent.
            new TFrameAppDao().InsertItem(new TFrameAppModel { AppID = App, AppName = "示例应用" }.CreateOrm());
            new TFrameRoleDao().InsertItem(new TFrameRoleModel { AppID = App, RoleID = "manager", RoleName = "经理" }.CreateOrm());
            new TFrameRoleDao().InsertItem(new TFrameRoleModel { AppID = App, RoleID = "clerk", RoleName = "职员" }.CreateOrm());
            new TFrameOrgDao().InsertItem(new TFrameOrgModel { AppID = App, OrgID = "0001", OrgName = "总部", OrgParent = "TopOrgParentID" }.CreateOrm());
            new TFrameOrgDao().InsertItem(new TFrameOrgModel { AppID = App, OrgID = "0002", OrgName = "销售部", OrgParent = "0001" }.CreateOrm());
            // Stored passwords are the hash bytes of "123456", not the text itself.
            new TFrameUserDao().InsertItem(new TFrameUserModel { UserID = "zhang", UserName = "张三", Password = CryptographyUtility.GetHashBytes("123456"), IsValid = true }.CreateOrm());
            new TFrameUserDao().InsertItem(new TFrameUserModel { UserID = "li", UserName = "李四", Password = CryptographyUtility.GetHashBytes("123456"), IsValid = false }.CreateOrm());
            new TFrameUserInRoleDao().InsertItem(new TFrameUserInRoleModel { AppID = App, RoleID = "manager", UserID = "zhang" }.CreateOrm());
            new TFrameUserInRoleDao().InsertItem(new TFrameUserInRoleModel { AppID = App, RoleID = "clerk", UserID = "li" }.CreateOrm());
            new TFrameUserInOrgDao().InsertItem(new TFrameUserInOrgModel { AppID = App, OrgID = "0002", UserID = "zhang" }.CreateOrm());

            // Type 0 is used for the page and type 1 for the resources under it, which point to
            // the page through their parent. Menu rows use ResourceType.Menu and form their own
            // tree below "TopMenu".
            Resource("order.aspx", 0, null, 1);
            Resource("order.edit", 1, "order.aspx", 1);
            Resource("order.view", 1, "order.aspx", 2);
            Resource("order.delete", 1, "order.aspx", 3);
            Resource("menu.sales", ResourceType.Menu, "TopMenu", 1);
            Resource("menu.orders", ResourceType.Menu, "menu.sales", 1);
            Resource("menu.reports", ResourceType.Menu, "menu.sales", 2);
            Resource("menu.admin", ResourceType.Menu, "TopMenu", 2);
            // Grants come in three kinds, each matched by AuthType. Role grants name a role ID and
            // department grants name an OrgID.
            Grant("order.edit", "manager", AuthType.Role);
            Grant("order.view", "0001", AuthType.Org);
            Grant("menu.sales", "0001", AuthType.Org);
            Grant("menu.orders", "manager", AuthType.Role);
            Grant("menu.admin", "clerk", AuthType.Role);
        }

        /// <summary>
        /// ResourceName is set to the ID, so printed names and IDs are the same.
        /// </summary>
        private static void Resource(string id, decimal type, string parent, decimal order)
        {
            new TFrameResourceDao().InsertItem(new TFrameResourceModel
            {
                AppID = App, ResourceID = id, ResourceName = id, ResourceType = type, ResourceParent = parent, ResourceOrder = order
            }.CreateOrm());
        }

        private static void Grant(string resource, string authId, decimal authType)
        {
            new TFrameResourceAuthDao().InsertItem(new TFrameResourceAuthModel
            {
                AppID = App, ResourceID = resource, AuthID = authId, AuthType = authType
            }.CreateOrm());
        }

        /// <summary>
        /// Prints the children of menu, not menu itself, indented two spaces per level, and
        /// recurses into each child. A null menu or null Children ends that branch. For example,
        /// depth 1 gives "  menu.sales" and depth 2 gives "    menu.orders".
        /// </summary>
        private static void Print(IMenu menu, int depth)
        {
            if (menu == null || menu.Children == null) return;
            foreach (IMenu child in menu.Children)
            {
                Console.WriteLine(new string(' ', depth * 2) + child.ID);
                Print(child, depth + 1);
            }
        }
    }
}
