// STAND-IN, not the real OleDb: the Jet OLE DB provider does not exist on Linux and Mono's
// OleDb throws NotImplementedException. These two classes, compiled into the site, take the
// place of System.Data's (the source type wins) and hand the SQL to SQLite (Mono.Data.Sqlite);
// db/sales.mdb is a SQLite file. Only what the pages use is here.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal SqliteConnection m_pConnection;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            m_pConnection = new SqliteConnection("Data Source=" + builder["Data Source"] + ";Read Only=True");
        }

        public void Close()
        {
            m_pConnection.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private SqliteDataAdapter m_pAdapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            m_pAdapter = new SqliteDataAdapter(selectCommandText, selectConnection.m_pConnection);
        }

        public int Fill(DataTable dataTable)
        {
            return m_pAdapter.Fill(dataTable);
        }
    }
}
