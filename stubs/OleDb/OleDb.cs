// Stand-in for System.Data.OleDb (Windows-only, and its database host can't be had here).
// It holds only the members the framework's data access calls, and hands every statement on
// to SQLite through Microsoft.Data.Sqlite: the connection string is a SQLite one, and the
// OLE DB "?" markers are bound by position.
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>The column types the ORMs declare.</summary>
    public enum OleDbType
    {
        VarWChar,
        Numeric,
        DBTimeStamp,
        VarBinary
    }

    /// <summary>A connection, handed on to a SqliteConnection.</summary>
    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Inner.Open();
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    /// <summary>A transaction on one connection.</summary>
    public sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    /// <summary>The positional parameters of a command, in the order of its "?" markers.</summary>
    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>The name is kept by OLE DB only for the caller; binding goes by position.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value ?? DBNull.Value);
        }
    }

    /// <summary>A statement, run through a SqliteCommand.</summary>
    public sealed class OleDbCommand
    {
        private readonly SqliteCommand _inner;
        private readonly string _text;

        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
        {
            _text = commandText;
            _inner = connection.Inner.CreateCommand();
            if (transaction != null) _inner.Transaction = transaction.Inner;
        }

        public CommandType CommandType
        {
            set { _inner.CommandType = value; }
        }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            bind();
            return new OleDbDataReader(_inner.ExecuteReader(behavior));
        }

        public int ExecuteNonQuery()
        {
            bind();
            return _inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            bind();
            return _inner.ExecuteScalar();
        }

        /// <summary>
        /// Numbers the "?" markers outside quoted text as @p0, @p1, ... and binds the values to
        /// them in order.
        /// </summary>
        private void bind()
        {
            StringBuilder sql = new StringBuilder();
            char quote = '\0';
            int n = 0;
            foreach (char c in _text)
            {
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '?')
                {
                    sql.Append("@p").Append(n++);
                    continue;
                }
                sql.Append(c);
            }
            _inner.CommandText = sql.ToString();
            _inner.Parameters.Clear();
            for (int i = 0; i < Parameters.Values.Count; i++)
                _inner.Parameters.AddWithValue("@p" + i, Parameters.Values[i]);
        }
    }

    /// <summary>A forward-only reader over a SqliteDataReader.</summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            _inner = inner;
        }

        public int FieldCount
        {
            get { return _inner.FieldCount; }
        }

        public bool Read()
        {
            return _inner.Read();
        }

        public string GetName(int ordinal)
        {
            return _inner.GetName(ordinal);
        }

        public object GetValue(int ordinal)
        {
            return _inner.GetValue(ordinal);
        }

        public void Close()
        {
            _inner.Close();
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
