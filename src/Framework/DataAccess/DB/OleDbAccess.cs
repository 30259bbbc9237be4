/*
 * Two IOleDbAccess implementations with different connection lifetimes. OleDbAccess opens a new
 * connection for each statement and closes it afterwards; a reader keeps its connection until the
 * reader is closed. OleDbTrans keeps one connection and one transaction open for all of its
 * statements until Commit or Rollback. Both build commands through the shared createCommand.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Soldatix.Framework.DataAccess.DB
{
    /// <summary>
    /// 数据库访问：每条语句打开自己的连接，执行后关闭
    /// </summary>
    internal class OleDbAccess : IOleDbAccess
    {
        private readonly string _connectionString;

        public OleDbAccess(string connectionString)
        {
            _connectionString = connectionString;
        }

        public OleDbDataReader GetReader(OleDbItem item)
        {
            OleDbConnection conn = open();
            try
            {
                // CloseConnection makes the reader own the connection, so the caller must dispose
                // the reader to release it.
                return createCommand(item, conn, null).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the command fails, no reader will own the connection, so it is disposed here
                // before the exception is rethrown.
                conn.Dispose();
                throw;
            }
        }

        public object GetScalar(OleDbItem item)
        {
            using (OleDbConnection conn = open())
                return createCommand(item, conn, null).ExecuteScalar();
        }

        public int Execute(OleDbItem item)
        {
            using (OleDbConnection conn = open())
                return createCommand(item, conn, null).ExecuteNonQuery();
        }

        private OleDbConnection open()
        {
            OleDbConnection conn = new OleDbConnection(_connectionString);
            conn.Open();
            return conn;
        }

        internal static OleDbCommand createCommand(OleDbItem item, OleDbConnection conn, OleDbTransaction trans)
        {
            OleDbCommand cmd = new OleDbCommand(item.Text, conn, trans);
            cmd.CommandType = item.Type;
            foreach (KeyValuePair<string, object> par in item.Pars)
                cmd.Parameters.AddWithValue(par.Key, par.Value);
            return cmd;
        }
    }

    /// <summary>
    /// 事务：所有语句在同一连接的同一事务中执行
    /// </summary>
    internal class OleDbTrans : ITrans
    {
        private readonly OleDbConnection _conn;
        private readonly OleDbTransaction _trans;

        public OleDbTrans(string connectionString)
        {
            _conn = new OleDbConnection(connectionString);
            _conn.Open();
            _trans = _conn.BeginTransaction();
        }

        public OleDbDataReader GetReader(OleDbItem item)
        {
            // Default behavior leaves the shared connection open after the reader closes, so later
            // statements in the transaction can still use it.
            return OleDbAccess.createCommand(item, _conn, _trans).ExecuteReader(CommandBehavior.Default);
        }

        public object GetScalar(OleDbItem item)
        {
            return OleDbAccess.createCommand(item, _conn, _trans).ExecuteScalar();
        }

        public int Execute(OleDbItem item)
        {
            return OleDbAccess.createCommand(item, _conn, _trans).ExecuteNonQuery();
        }

        public void Commit()
        {
            _trans.Commit();
            // The connection is closed after Commit, and likewise after Rollback, so each
            // OleDbTrans serves a single transaction.
            _conn.Close();
        }

        public void Rollback()
        {
            _trans.Rollback();
            _conn.Close();
        }
    }
}
