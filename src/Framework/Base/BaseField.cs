/*
 * Field descriptors used by table mappings: a column name, its value type, whether it is a key,
 * and a per-field update flag.
 */
using System;
using System.Data.OleDb;

namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 字段及其是否需要更新的标志；名为"*"时代表所有字段
    /// </summary>
    [Serializable]
    public class BaseField
    {
        public BaseField(string name, bool needUpdate)
        {
            Name = name;
            NeedUpdate = needUpdate;
        }

        public string Name { get; }

        /// <summary>
        /// Can be changed after construction, unlike Name; BaseOrm's SetNeedUpdate and
        /// BatchSetNeedUpdate write it.
        /// </summary>
        public bool NeedUpdate { get; set; }
    }

    /// <summary>
    /// 映射到表列的字段：值的类型及是否主键；新字段需要更新。OLE DB类型由参数值决定，不另保存
    /// </summary>
    [Serializable]
    public class OleDbField : BaseField
    {
        public OleDbField(string name, Type type, bool isKey, OleDbType oleDbType)
            : base(name, true)
        {
            Type = type;
            IsKey = isKey;
        }

        public Type Type { get; }

        public bool IsKey { get; }
    }
}
