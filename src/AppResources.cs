/*
 * Holds an application ID and a Hashtable of its resources. The table starts empty and is handed
 * out directly, so callers fill and read it in place.
 */
using System.Collections;

namespace Soldatix.Framework.Security
{
    /// <summary>
    /// 不需要登录就能进行的操作肯定没有任何安全性的，所以该类的对象本身
    /// 就是受保护的，只能有相关的安全类读取。
    /// </summary>
    public class AppResources
    {
        private string _appid;
        private Hashtable _resources;

        public AppResources(string appid)
        {
            _appid = appid;
            _resources = new Hashtable();
        }

        public Hashtable Resources
        {
            get
            {
                return _resources;
            }
        }

        public string ID
        {
            get
            {
                return _appid;
            }
        }
    }
}
