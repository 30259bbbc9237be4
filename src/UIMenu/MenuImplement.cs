/*
 * Represents one menu node whose fields are filled once from a resource model, or copied from
 * another menu, and then only read. The node keeps a list of child menus, so nodes form a tree,
 * and FindInChildren walks that tree depth-first to find a menu by ID.
 */
using System;
using System.Collections.Generic;
using Soldatix.Framework.AppException;
using Soldatix.Framework.Constants.Enums;
using Soldatix.Framework.Security.BLL.Model;

namespace Soldatix.Framework.Security.UIMenu
{
    /// <summary>
    /// 菜单的实现对象.
    /// </summary>
    [Serializable]
    internal class MenuImplement : IMenu
    {
        /// <summary>
        /// 孩子菜单
        /// </summary>
        List<IMenu> _children;

        /// <summary>
        /// 菜单的Id
        /// </summary>
        string _id;
        /// <summary>
        /// 菜单名
        /// </summary>
        string _name;
        /// <summary>
        /// 菜单说明
        /// </summary>
        string _desc;
        /// <summary>
        /// 菜单排序
        /// </summary>
        int _order;
        /// <summary>
        /// 菜单执行的命令
        /// </summary>
        string _command;
        /// <summary>
        /// 菜单打开的位置
        /// </summary>
        string _target;
        /// <summary>
        /// 菜单图标
        /// </summary>
        string _icon;

        public MenuImplement(TFrameResourceModel resource, List<IMenu> children)
        {
            if (resource == null)
                ExceptionHelper.GenException("资源模型空引用！", ExceptionType.OperationException);
            _id = resource.ResourceID;
            _name = resource.ResourceName;
            _desc = resource.ResourceDesc;
            _order = (int)resource.ResourceOrder;
            _command = resource.ResourceCommand;
            _target = resource.ResourceTarget;
            _icon = resource.ResourceIcon;
            // The caller's list is stored by reference, so later changes to that list show up in
            // Children and in FindInChildren.
            _children = children;
        }
        /// <summary>
        /// Only the scalar fields are copied from copy; the children come from the parameter, not
        /// from copy.Children.
        /// </summary>
        public MenuImplement(IMenu copy, List<IMenu> children)
        {
            _id = copy.ID;
            _name = copy.Name;
            _desc = copy.Desc;
            _order = copy.Order;
            _command = copy.Command;
            _target = copy.Target;
            _icon = copy.Icon;
            _children = children;
        }


        #region IMenu 成员

        public string ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Desc
        {
            get { return _desc; }
        }

        public int Order
        {
            get { return _order; }
        }

        public string Command
        {
            get { return _command; }
        }

        public string Target
        {
            get { return _target; }
        }

        public string Icon
        {
            get { return _icon; }
        }
        #endregion

        #region IMenuComposite 成员

        /// <summary>
        /// 在孩子中根据ID查找菜单
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IMenu FindInChildren(string id)
        {
            if (_children == null)
                return null;
            // Each child is cast to MenuImplement, so every child must be of this type or the loop
            // throws.
            foreach (MenuImplement item in _children)
            {
                // Each child is checked before its own subtree and the first match is returned, so
                // the node's own ID is never compared. For children [A with child C, B], searching
                // "C" returns C from inside A before B is looked at.
                if (item.ID == id)
                    return item;
                IMenu menu = item.FindInChildren(id);
                if (menu != null)
                    return menu;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, so callers can change this node's children through it.
        /// </summary>
        public List<IMenu> Children
        {
            get { return _children; }
        }
        #endregion
    }
}
