using System;
using System.Data.SqlClient;

namespace ExMonitorCore.WebWatchBotObjects
{
    /// <summary>
    /// Runs SQL statements on one SQL Server connection, opened at the first statement.
    /// </summary>
    public class DBCore
    {
        private readonly SqlConnection m_oConnection;
        private SqlDataReader m_oLastReader = null;
        private string m_sLastError = null;

        public DBCore(string sConnectionString)
        {
            m_oConnection = new SqlConnection(sConnectionString);
        }

        public string GetLastError()
        {
            return m_sLastError;
        }

        public bool ExecuteQuery(string sSQL)
        {
            try
            {
                CreateCommand(sSQL).ExecuteNonQuery();
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null on error. A reader that its caller left open is closed by the next
        /// statement, since the connection holds one result at a time.
        /// </summary>
        public SqlDataReader ExecuteQueryGetSqlDataReader(string sSQL)
        {
            try
            {
                m_oLastReader = CreateCommand(sSQL).ExecuteReader();
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                return null;
            }
            return m_oLastReader;
        }

        private SqlCommand CreateCommand(string sSQL)
        {
            if (m_oLastReader != null && !m_oLastReader.IsClosed)
            {
                m_oLastReader.Close();
            }
            m_oLastReader = null;
            if (m_oConnection.State != System.Data.ConnectionState.Open)
            {
                m_oConnection.Close();
                m_oConnection.Open();
            }
            return new SqlCommand(sSQL, m_oConnection);
        }
    }
}
