/*
 * A read-only menu node with display fields, its child nodes, and a lookup that searches the
 * children by id.
 */
using System.Collections.Generic;

namespace Soldatix.Framework.Security.UIMenu
{
    public interface IMenu
    {
        string ID { get;}
        string Name { get;}
        string Desc { get;}
        int Order { get;}
        string Command { get;}
        string Target { get;}
        string Icon { get;}

        IMenu FindInChildren(string id);

        List<IMenu> Children { get;}
    }
}
