/*
 * Base class for table mappings. A derived class sets tableName and adds OleDbField entries in
 * initFieldList. Values are then kept by column name in a dictionary, converted to each field's
 * declared type. OleDbBaseDao reads Fields and TableName to build its SQL and reads the values
 * through GetValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Soldatix.Framework.Base
{
    /// <summary>
    /// 表映射类的基类：表名、字段列表及各字段的值
    /// </summary>
    [Serializable]
    public abstract class BaseOrm
    {
        protected string tableName;
        private readonly List<OleDbField> _fields = new List<OleDbField>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected BaseOrm()
        {
            // Runs from the base constructor, before any derived constructor body, so
            // initFieldList must not depend on state that a derived constructor sets.
            initFieldList();
        }

        /// <summary>
        /// 设置表名并添加字段，每个实例调用一次
        /// </summary>
        protected abstract void initFieldList();

        protected void addField(OleDbField field)
        {
            _fields.Add(field);
        }

        internal string TableName
        {
            get { return tableName; }
        }

        internal List<OleDbField> Fields
        {
            get { return _fields; }
        }

        /// <summary>
        /// 按字段声明的类型保存值，DBNull保存为null
        /// </summary>
        public void SetValue(string name, object value)
        {
            // getField throws ArgumentException for an unknown column name, so each column a
            // reader returns must have a field of that name.
            Type type = getField(name).Type;
            if (value == null || value is DBNull)
                value = null;
            else if (!type.IsInstanceOfType(value))
                value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            _values[name] = value;
        }

        public object GetValue(string name)
        {
            object value;
            // A field that was never set returns null.
            _values.TryGetValue(name, out value);
            return value;
        }

        public void SetNeedUpdate(string name, bool needUpdate)
        {
            // The flags live on this instance's own field objects, so changing them affects only
            // this mapping.
            getField(name).NeedUpdate = needUpdate;
        }

        public void BatchSetNeedUpdate(bool needUpdate)
        {
            foreach (OleDbField field in _fields)
                field.NeedUpdate = needUpdate;
        }

        private OleDbField getField(string name)
        {
            OleDbField found = _fields.Find(f => f.Name == name);
            if (found == null)
                throw new ArgumentException(tableName + "没有字段" + name);
            return found;
        }
    }
}
