using System;
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using WORK.INI;

namespace LQ_MSEC.DbUtility
{
    /// <summary>
    /// 数据库访问类: the program's only way to its database, with the connection string from
    /// Data.ini [DataBase] ConnectionString. A failed statement answers null, false or 0.
    /// </summary>
    public static class AosySql
    {
        private static readonly string ConnectionString = new INIFile().IniReadValue("DataBase", "ConnectionString");

        /// <summary>
        /// 执行查询: one DataTable per statement (statements joined by ';'); null when the query fails.
        /// </summary>
        public static DataSet ExecuteforDataSet(string sql)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(sql, conn))
                {
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 执行语句: true when a row was affected; false when none or on failure.
        /// </summary>
        public static bool ExecuteforBool(string sql)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    conn.Open();
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 事务执行: all statements in one transaction; the rows affected in all, or 0 after a rollback.
        /// </summary>
        public static int ExecuteListSQL(List<string> sqlList)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                MySqlTransaction tran = null;
                try
                {
                    conn.Open();
                    tran = conn.BeginTransaction();
                    int rows = 0;
                    foreach (string sql in sqlList)
                    {
                        using (MySqlCommand cmd = new MySqlCommand(sql, conn, tran))
                        {
                            rows += cmd.ExecuteNonQuery();
                        }
                    }
                    tran.Commit();
                    return rows;
                }
                catch (Exception)
                {
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    return 0;
                }
            }
        }

        /// <summary>
        /// 返回首行首列: the first column of the first row; null when none or on failure.
        /// </summary>
        public static object ExecuteScalar(string sql)
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(ConnectionString))
                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    conn.Open();
                    object result = cmd.ExecuteScalar();
                    return result == DBNull.Value ? null : result;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
