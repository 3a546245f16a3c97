/*
 * Runs SQL against one connection string, and every call opens a fresh connection through
 * CreateCommand. ExecuteNonQuery and ExecuteScalar dispose their connection before returning.
 * ExecuteReader hands the still-open connection to the reader it returns, so the caller must
 * dispose that reader to close the connection.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace Solredex.CC.SQLite
{
    /// <summary>
    /// SQLite数据库访问,每次调用打开自己的连接
    /// </summary>
    public class SQLiteProvider
    {
        /// <summary>
        /// Holds a full connection string such as "Data Source=&lt;path&gt;;FailIfMissing=false;",
        /// not a bare file path.
        /// </summary>
        private string m_ConnectionString;
        public SQLiteProvider(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = new SQLiteConnection(m_ConnectionString))
            using (SQLiteCommand command = CreateCommand(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询,关闭dataReader时关闭连接
        /// </summary>
        public IDataReader ExecuteReader(string sql, params SQLiteParameter[] parameters)
        {
            SQLiteConnection connection = new SQLiteConnection(m_ConnectionString);
            try
            {
                SQLiteCommand command = CreateCommand(connection, sql, parameters);
                // CloseConnection ties the connection to the reader: disposing the reader closes
                // the connection, as the using block in the tests does.
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                // If opening, binding or executing fails, no reader owns the connection yet. It is
                // closed here before the exception is rethrown.
                connection.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行查询,返回第一行第一列;没有行时返回null
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            using (SQLiteConnection connection = new SQLiteConnection(m_ConnectionString))
            using (SQLiteCommand command = CreateCommand(connection, sql, null))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// 打开连接并创建命令
        /// </summary>
        private SQLiteCommand CreateCommand(SQLiteConnection connection, string sql, SQLiteParameter[] parameters)
        {
            // Opens the connection it is given, so each public method receives an already open
            // connection from here.
            connection.Open();
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            // A null array, as ExecuteScalar passes, means the command has no parameters.
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }
            return command;
        }
    }
}
