// Stand-in for SQL Server and its management library SMO, backed by SQLite files.
// Where the stand-in keeps its data: $SQLSERVER_STANDIN_DATA/<server>/<database>.db
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace Microsoft.SqlServer.Management.Common
{
    internal static class StandInStore
    {
        internal const string DataVariable = "SQLSERVER_STANDIN_DATA";
        internal const string DatabaseExtension = ".db";

        /// <summary>The data folder, or null when the variable is unset or the folder is missing.</summary>
        internal static string DataRoot()
        {
            string root = Environment.GetEnvironmentVariable(DataVariable);
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
                return null;
            return root;
        }

        /// <summary>Names of the server folders, sorted.</summary>
        internal static List<string> ServerNames()
        {
            var names = new List<string>();
            string root = DataRoot();
            if (root == null)
                return names;
            foreach (string dir in Directory.GetDirectories(root))
                names.Add(Path.GetFileName(dir));
            names.Sort(CompareNames);
            return names;
        }

        /// <summary>
        /// The folder of a server, matched exactly first and then ignoring case (server names are
        /// not case-sensitive). Throws the way an unreachable server does when there is none.
        /// </summary>
        internal static string ServerFolder(string serverName)
        {
            string root = DataRoot();
            if (root != null && !string.IsNullOrEmpty(serverName) && IsPlainName(serverName))
            {
                string exact = Path.Combine(root, serverName);
                if (Directory.Exists(exact))
                    return exact;
                foreach (string name in ServerNames())
                {
                    if (string.Equals(name, serverName, StringComparison.OrdinalIgnoreCase))
                        return Path.Combine(root, name);
                }
            }
            throw new InvalidOperationException(
                "A network-related error occurred: server '" + serverName +
                "' was not found or was not accessible.");
        }

        /// <summary>Database names (file names without extension) in a server folder, sorted.</summary>
        internal static List<string> DatabaseNames(string serverFolder)
        {
            var names = new List<string>();
            foreach (string file in Directory.GetFiles(serverFolder, "*" + DatabaseExtension))
            {
                // GetFiles' pattern may also match longer extensions, so check again.
                if (file.EndsWith(DatabaseExtension, StringComparison.OrdinalIgnoreCase))
                    names.Add(Path.GetFileNameWithoutExtension(file));
            }
            names.Sort(CompareNames);
            return names;
        }

        /// <summary>The path of an existing database file, or null (matching ignores case).</summary>
        internal static string DatabaseFile(string serverFolder, string databaseName)
        {
            if (string.IsNullOrEmpty(databaseName) || !IsPlainName(databaseName))
                return null;
            string exact = Path.Combine(serverFolder, databaseName + DatabaseExtension);
            if (File.Exists(exact))
                return exact;
            foreach (string name in DatabaseNames(serverFolder))
            {
                if (string.Equals(name, databaseName, StringComparison.OrdinalIgnoreCase))
                    return Path.Combine(serverFolder, name + DatabaseExtension);
            }
            return null;
        }

        /// <summary>Opens an existing database file. Never creates one.</summary>
        internal static SqliteConnection Open(string databaseFile)
        {
            if (!File.Exists(databaseFile))
                throw new InvalidOperationException("Database file '" + databaseFile + "' does not exist.");
            var connection = new SqliteConnection("Data Source=" + databaseFile + ";Version=3;");
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        internal static int CompareNames(string a, string b)
        {
            int byCase = StringComparer.OrdinalIgnoreCase.Compare(a, b);
            return byCase != 0 ? byCase : StringComparer.Ordinal.Compare(a, b);
        }

        // A name must stay one folder or file inside the data folder.
        private static bool IsPlainName(string name)
        {
            return name != "." && name != ".." &&
                   name.IndexOf('/') < 0 && name.IndexOf(Path.DirectorySeparatorChar) < 0 &&
                   name.IndexOf('\0') < 0;
        }
    }
}
