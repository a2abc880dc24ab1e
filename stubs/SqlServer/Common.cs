// Stand-in for SQL Server and its management library SMO, backed by SQLite files.
// Namespace Microsoft.SqlServer.Management.Common: the connection and script running.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Microsoft.SqlServer.Management.Common
{
    /// <summary>
    /// Settings for reaching a server. Sign-in is not rebuilt: Windows and SQL Server logins are
    /// both accepted and Login/Password are only kept.
    /// </summary>
    public class ServerConnection
    {
        private static readonly Regex UseBatch = new Regex(
            @"^\s*USE\s+(?:\[(?<name>(?:[^\]]|\]\])+)\]|(?<name>[^\s\[\];]+))\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public ServerConnection()
        {
            LoginSecure = true;
        }

        public string ServerInstance { get; set; }

        public bool LoginSecure { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Runs a script split into batches at lines holding only GO. "USE [db]" switches the
        /// current database; every other batch runs on the current database's file. Returns the
        /// sum of rows affected.
        /// </summary>
        public int ExecuteNonQuery(string sqlCommand)
        {
            string serverFolder = StandInStore.ServerFolder(ServerInstance);
            string currentFile = null;
            int affected = 0;

            foreach (string batch in SplitBatches(sqlCommand ?? string.Empty))
            {
                Match use = UseBatch.Match(batch);
                if (use.Success)
                {
                    string name = use.Groups["name"].Value.Replace("]]", "]");
                    currentFile = StandInStore.DatabaseFile(serverFolder, name);
                    if (currentFile == null)
                        throw new InvalidOperationException(
                            "Database '" + name + "' does not exist on server '" + ServerInstance + "'.");
                    continue;
                }
                if (currentFile == null)
                    throw new InvalidOperationException(
                        "No database is selected on server '" + ServerInstance +
                        "': start the script with a USE [database] batch.");

                using (SqliteConnection connection = StandInStore.Open(currentFile))
                {
                    // The driver's own count repeats the last row count for statements that
                    // change no rows, so count with SQLite's running total instead.
                    long before = TotalChanges(connection);
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = batch;
                        command.ExecuteNonQuery();
                    }
                    affected += (int)(TotalChanges(connection) - before);
                }
            }
            return affected;
        }

        private static long TotalChanges(SqliteConnection connection)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT total_changes()";
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        private static List<string> SplitBatches(string script)
        {
            var batches = new List<string>();
            var current = new StringBuilder();
            foreach (string rawLine in script.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r');
                if (string.Equals(line.Trim(), "GO", StringComparison.OrdinalIgnoreCase))
                {
                    AddBatch(batches, current);
                    continue;
                }
                current.Append(line).Append('\n');
            }
            AddBatch(batches, current);
            return batches;
        }

        private static void AddBatch(List<string> batches, StringBuilder current)
        {
            string batch = current.ToString();
            current.Length = 0;
            if (batch.Trim().Length > 0)
                batches.Add(batch);
        }
    }
}
