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

        public string Name { get; set; }

        public bool NeedUpdate { get; set; }
    }

    /// <summary>
    /// 映射到表列的字段：值的类型、是否主键及OLE DB类型；新字段需要更新
    /// </summary>
    [Serializable]
    public class OleDbField : BaseField
    {
        public OleDbField(string name, Type type, bool isKey, OleDbType oleDbType)
            : base(name, true)
        {
            Type = type;
            IsKey = isKey;
            OleDbType = oleDbType;
        }

        public Type Type { get; }

        public bool IsKey { get; }

        public OleDbType OleDbType { get; }
    }
}
