/*
 * Wraps SQL Server Management Objects so a caller can list servers, databases, tables and columns,
 * and can run scripts. Connect only stores the settings. Each later member builds a fresh Server
 * through GetServer, so no connection object is kept between calls. Callers must set the public
 * Database and Table fields before reading Tables or Fields, which depend on them.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace EZStoredProc
{
    public class SQLSMOHelper
    {
        #region Private Properties

        private string serverName;

        private string userName;

        private string password;

        private bool isTrustedConnection;

        #endregion

        #region Public Properitese

        public string Database;

        public string Table;

        #endregion

        #region Public functions

        /// <summary>
        /// Stores the settings without opening a connection, so bad credentials only show up when a
        /// later member calls GetServer.
        /// </summary>
        public void Connect(string serverName, string userName,string password,bool isTrustedConnection)
        {
            this.serverName = serverName;
            this.userName = userName;
            this.password = password;
            this.isTrustedConnection = isTrustedConnection;
        }


        public void ExecuteScript(string commandString)
        {
            Server objServer = GetServer();
            objServer.ConnectionContext.ExecuteNonQuery(commandString);
        }

        public Array AvailableServers
        {
            get
            {
                ArrayList arList = new ArrayList();
                // Passing false asks SMO to list servers found on the network, not only local
                // instances.
                DataTable NameList = SmoApplication.EnumAvailableSqlServers(false);
                if (NameList.Rows.Count > 0)
                {
                    foreach (DataRow server in NameList.Rows)
                    {
                        arList.Add(server["Name"].ToString());
                    }
                }
                return arList.ToArray();
            }
        }

        public Array Databases
        {
            get
            {
                ArrayList list = new ArrayList();
                Server server = GetServer();
                foreach(Database db in server.Databases)
                {
                    list.Add(db.Name);
                }
                return list.ToArray();
            }
        }

        public Array Tables
        {
            get
            {
                ArrayList list = new ArrayList();
                Database db = GetDataBase();
                foreach (Table tb in db.Tables)
                {
                    list.Add(tb.Name);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Compares table names case-insensitively by lowercasing both sides, so "Orders" matches
        /// "orders". It returns the columns of the first match, or null when no table matches.
        /// Table must be set before this is read.
        /// </summary>
        public ColumnCollection Fields
        {
            get
            {
                Database db = GetDataBase();
                foreach (Microsoft.SqlServer.Management.Smo.Table tb in db.Tables)
                {
                    if (tb.Name.ToLower() == Table.ToLower())
                    {
                        return tb.Columns;
                    }
                }
                return null;
            }
        }

        #endregion

        #region private functions

        private Database GetDataBase()
        {
            Server _Server = GetServer();
            // Looks up the database named by the Database field through the SMO collection
            // indexer.
            return _Server.Databases[Database];
        }

        private Server GetServer()
        {
            ServerConnection _Connection = new ServerConnection();
            _Connection.ServerInstance = serverName;
            // When LoginSecure is true, Windows authentication is used and the stored user name
            // and password are never applied.
            _Connection.LoginSecure = isTrustedConnection;
            if (!_Connection.LoginSecure)
            {
                _Connection.Login = userName;
                _Connection.Password = password;
            }
            Server _Server = new Server(_Connection);
            return _Server;
        }
        #endregion

    }
}
