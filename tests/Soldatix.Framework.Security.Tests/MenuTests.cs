/*
 * Checks the menu helpers against the tree TestDb seeds: the authorized menu keeps the
 * ResourceOrder sequence of the full tree but leaves out each item the signed-in user has no grant
 * for, together with its subtree. Other tests show that each application has its own menu and
 * grants, that a new item stays out of the menus until ReloadMenus, and that loading another
 * application's full menu leaves this application's cached one in place. Each test starts from
 * TestDb.Fresh, so no grant or cache entry carries over.
 */
using System.Collections.Generic;
using System.Linq;
using Soldatix.Framework.Constants;
using Soldatix.Framework.Security.UIMenu;
using Xunit;

namespace Soldatix.Framework.Security.Tests
{
    /// <summary>
    /// The authorized menu and the full menu.
    /// </summary>
    public class MenuTests
    {
        public MenuTests()
        {
            TestDb.Fresh();
        }

        /// <summary>
        /// Returns the IDs of the direct children in order, or an empty array when Children is
        /// null, which is how a menu with no permitted items comes back.
        /// </summary>
        private static string[] ids(IMenu menu)
        {
            return menu.Children == null ? new string[0] : menu.Children.Select(m => m.ID).ToArray();
        }

        [Fact]
        public void AuthorizedMenu_IsTheMenuTreeInOrderCutToGrantedItems()
        {
            IMenu menu = MenuHelper.GetAuthorizedMenu(TestDb.SignIn());
            Assert.Equal("TopMenu", menu.ID);
            // alice reaches m2 through org 0001, the parent of her department 0002, and m1 through
            // the admin role; m2's order 1 puts it before m1's 2, and m3 has no grant.
            Assert.Equal(new[] { "m2", "m1" }, ids(menu));
            Assert.Equal(new[] { "m1a" }, ids(menu.FindInChildren("m1")));
            Assert.Equal("m1a", menu.FindInChildren("m1a").ID);
            // m1b is in the tree but granted to nobody, so it is left out even though its parent
            // m1 is kept.
            Assert.Null(menu.FindInChildren("m1b"));
            Assert.Null(menu.FindInChildren("m3"));
        }

        [Fact]
        public void AuthorizedMenu_RefusedItemGoesWithItsSubtree_NullOrUnknownTokenGivesNull()
        {
            // dave has no grants at all; m1's child m1a is granted to alice only through m1's subtree.
            IMenu menu = MenuHelper.GetAuthorizedMenu(TestDb.SignIn("dave"));
            // With nothing granted the root still comes back, but its Children is null rather than
            // an empty list.
            Assert.Null(menu.Children);
            Assert.Null(menu.FindInChildren("m1a"));
            Assert.Null(MenuHelper.GetAuthorizedMenu(null));
            Assert.Null(MenuHelper.GetAuthorizedMenu("no-such-token"));
        }

        [Fact]
        public void AuthorizedMenu_ForAnotherApplication_UsesThatApplicationsMenuAndGrants()
        {
            string token = TestDb.SignIn();
            // TestApp grants m1 to admin; OtherApp has an m1 of its own that nobody is granted.
            Assert.True(SecurityHelper.Authorize(token, "m1"));
            TestDb.AddResource("OtherApp", "m1", ResourceType.Menu, "TopMenu", 1);
            TestDb.AddResource("OtherApp", "o2", ResourceType.Menu, "TopMenu", 2);
            TestDb.Grant("OtherApp", "o2", "admin", AuthType.Role);
            // Below the first level too, OtherApp's grants decide: TestApp grants m1a, OtherApp o2a.
            TestDb.AddResource("OtherApp", "o2a", ResourceType.Menu, "o2", 1);
            TestDb.AddResource("OtherApp", "m1a", ResourceType.Menu, "o2", 2);
            TestDb.Grant("OtherApp", "o2a", "admin", AuthType.Role);

            IMenu menu = new MenuProvider(token, "OtherApp").GetAuthorizedMenu("OtherApp");
            // OtherApp's own m1 has no grant there, so TestApp's admin grant for an item with the
            // same ID does not carry over.
            Assert.Equal(new[] { "o2" }, ids(menu));
            // m1a is granted to alice in TestApp only, so under OtherApp's o2 it is dropped.
            Assert.Equal(new[] { "o2a" }, ids(menu.FindInChildren("o2")));
            Assert.Equal(new[] { "m2", "m1" }, ids(MenuHelper.GetAuthorizedMenu(token)));
            // OtherApp's grant for o2 did not go into TestApp's resource table.
            Assert.False(SecurityHelper.Authorize(token, "o2"));
        }

        [Fact]
        public void AllMenu_IsTheWholeTree_ReloadPicksUpANewItem()
        {
            string token = TestDb.SignIn();
            SecurityAdminService admin = new SecurityAdminService();
            IMenu all = new MenuProvider(token).GetAllMenu();
            // The full menu ignores grants, so m3 and m1b appear, each level sorted by
            // ResourceOrder.
            Assert.Equal(new[] { "m2", "m1", "m3" }, ids(all));
            Assert.Equal(new[] { "m1b", "m1a" }, ids(all.FindInChildren("m1")));
            Assert.Equal(new[] { "m2", "m1", "m3" }, ids(admin.GetMenus()));

            TestDb.AddResource(TestDb.App, "m4", ResourceType.Menu, "TopMenu", 4);
            TestDb.Grant(TestDb.App, "m4", "alice", AuthType.User);
            // The new item and its grant are in the database, but alice's menu does not show them
            // before the reload.
            Assert.Equal(new[] { "m2", "m1" }, ids(MenuHelper.GetAuthorizedMenu(token)));
            Assert.Equal(new[] { "m2", "m1", "m3", "m4" }, ids(admin.ReloadMenus()));
            // After the reload m4 follows m1 by its order 4; m3 stays out because it is still
            // ungranted.
            Assert.Equal(new[] { "m2", "m1", "m4" }, ids(MenuHelper.GetAuthorizedMenu(token)));
        }

        [Fact]
        public void AllMenu_OfAnotherApplication_LeavesThisApplicationsCachedMenuAlone()
        {
            string token = TestDb.SignIn();
            TestDb.AddResource("OtherApp", "o1", ResourceType.Menu, "TopMenu", 1);
            Assert.Equal(new[] { "m2", "m1" }, ids(MenuHelper.GetAuthorizedMenu(token)));

            Assert.Equal(new[] { "o1" }, ids(new SecurityAdminService().GetMenus("OtherApp")));
            // Reading OtherApp's full menu does not replace TestApp's tree, so alice's menu is the
            // same as before.
            Assert.Equal(new[] { "m2", "m1" }, ids(MenuHelper.GetAuthorizedMenu(token)));
            Assert.Equal(new[] { "o1" }, ids(new MenuProvider(token, "OtherApp").GetAllMenu()));
        }
    }
}
