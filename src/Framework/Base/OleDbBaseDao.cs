/*
 * Builds and runs SQL for a table mapping. Column lists come from the mapping's Fields and the key
 * condition from its key fields. Every value is passed as a positional "?" parameter. Statements
 * go to Trans when one is set, and otherwise to the access object given at construction.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Soldatix.Framework.DataAccess.DB;

namespace Soldatix.Framework.Base
{
    /// <summary>
    /// DAO基类：按表映射类的字段列表生成语句，所有值以参数传递
    /// </summary>
    public abstract class OleDbBaseDao
    {
        private readonly IOleDbAccess _oleDbAccess;

        protected OleDbBaseDao(IOleDbAccess oleDbAccess)
        {
            _oleDbAccess = oleDbAccess;
        }

        /// <summary>
        /// 设置了事务时，语句在该事务中执行；否则使用DAO自己的连接
        /// </summary>
        public ITrans Trans { get; set; }

        protected IOleDbAccess OleDbAccess
        {
            // A set Trans takes precedence over the DAO's own access object for every statement,
            // reads included.
            get { return Trans ?? _oleDbAccess; }
        }

        /// <summary>
        /// SELECT 所有字段 FROM 表
        /// </summary>
        protected string GetSelectStatement(BaseOrm orm)
        {
            // For example, fields A and B on table T give "SELECT A, B FROM T".
            return "SELECT " + string.Join(", ", orm.Fields.ConvertAll(f => f.Name)) + " FROM " + orm.TableName;
        }

        /// <summary>
        /// 按主键查询一行，返回同类型的新映射对象；没有该行时返回null
        /// </summary>
        public BaseOrm SelectItem(BaseOrm orm)
        {
            OleDbItem sql = new OleDbItem(GetSelectStatement(orm) + whereKeys(orm));
            addKeyPars(orm, sql);
            using (OleDbDataReader reader = OleDbAccess.GetReader(sql))
            {
                if (!reader.Read())
                    return null;
                // Builds a fresh mapping of the same runtime type through its parameterless
                // constructor and copies every returned column into it by name.
                BaseOrm item = (BaseOrm)Activator.CreateInstance(orm.GetType());
                for (int i = 0; i < reader.FieldCount; i++)
                    item.SetValue(reader.GetName(i), reader.GetValue(i));
                return item;
            }
        }

        public int InsertItem(BaseOrm orm)
        {
            OleDbItem sql = new OleDbItem();
            // Inserts every field whatever its NeedUpdate flag. For example, three fields give
            // "(A, B, C) VALUES (?, ?, ?)", with the values added in the same order.
            List<string> names = orm.Fields.ConvertAll(f => f.Name);
            sql.Text = "INSERT INTO " + orm.TableName + " (" + string.Join(", ", names)
                + ") VALUES (" + string.Join(", ", names.ConvertAll(n => "?")) + ")";
            foreach (string name in names)
                sql.AddPar(name, orm.GetValue(name));
            return OleDbAccess.Execute(sql);
        }

        /// <summary>
        /// 按主键更新需要更新的非主键字段；没有这样的字段时不执行
        /// </summary>
        public int UpdateItem(BaseOrm orm)
        {
            // Only non-key fields that still have NeedUpdate set are written; keys are used only
            // in the WHERE clause.
            List<OleDbField> fields = orm.Fields.FindAll(f => !f.IsKey && f.NeedUpdate);
            if (fields.Count == 0)
                return 0;
            OleDbItem sql = new OleDbItem();
            // The SET values are added before the key values because OLE DB binds parameters by
            // position, matching the order of the "?" marks in the text.
            foreach (OleDbField field in fields)
                sql.AddPar(field.Name, orm.GetValue(field.Name));
            sql.Text = "UPDATE " + orm.TableName + " SET "
                + string.Join(", ", fields.ConvertAll(f => f.Name + " = ?")) + whereKeys(orm);
            addKeyPars(orm, sql);
            return OleDbAccess.Execute(sql);
        }

        public int DeleteItem(BaseOrm orm)
        {
            OleDbItem sql = new OleDbItem("DELETE FROM " + orm.TableName + whereKeys(orm));
            addKeyPars(orm, sql);
            return OleDbAccess.Execute(sql);
        }

        /// <summary>
        /// 主键条件，参数由addKeyPars按同样的顺序添加
        /// </summary>
        private static string whereKeys(BaseOrm orm)
        {
            // Keys are joined with AND in field order, which is the same order addKeyPars uses for
            // their values.
            return " WHERE " + string.Join(" AND ", orm.Fields.FindAll(f => f.IsKey).ConvertAll(f => f.Name + " = ?"));
        }

        private static void addKeyPars(BaseOrm orm, OleDbItem sql)
        {
            foreach (OleDbField key in orm.Fields.FindAll(f => f.IsKey))
                sql.AddPar(key.Name, orm.GetValue(key.Name));
        }
    }
}
