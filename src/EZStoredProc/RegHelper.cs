using Microsoft.Win32;

namespace EZStoredProc
{
	/// <summary>
	/// Reads and writes the program's settings in the registry.
	/// </summary>
	public class RegHelper
	{
		/// <summary>
		/// All settings live as string values under this key in HKEY_LOCAL_MACHINE.
		/// </summary>
		public const string SoftwareSubKey = @"SOFTWARE\Caldarix_EZStoredProc";
		public const string SQLServerName = "SQLServerName";
		public const string LoginMethod = "LoginMethod";
		public const string SQLServerUserName = "SQLServerUserName";
		public const string SQLServerPassword = "SQLServerPassword";
		public const string AddSquareBracketsToTable = "AddSquareBracketsToTable";
		public const string AddSquareBracketsToStorecProc = "AddSquareBracketsToStorecProc";
		public const string AddSquareBracketsToField = "AddSquareBracketsToField";
		public const string AddSquareBracketsToRole = "AddSquareBracketsToRole";
		public const string GenerateGrantExecuteStatement = "GenerateGrantExecuteStatement";
		public const string RoleOrUserNameToGrantExecuteTo = "RoleOrUserNameToGrantExecuteTo";
		public const string GenerateSelectStoredProc = "GenerateSelectStoredProc";
		public const string GenerateInsertStoredProc = "GenerateInsertStoredProc";
		public const string GenerateUpdateStoredProc = "GenerateUpdateStoredProc";
		public const string GenerateDeleteStoredProc = "GenerateDeleteStoredProc";
		public const string GenerateScopeIdentityForInsertStoredProc = "GenerateScopeIdentityForInsertStoredProc";
		public const string StoredProcPrefix = "StoredProcPrefix";
		public const string UseIdentityFieldInWhereClause = "UseIdentityFieldInWhereClause";
		public const string UsePrimaryKeysInWhereClause = "UsePrimaryKeysInWhereClause";
		public const string AddDBOToStoredProc = "AddDBOToStoredProc";
		public const string AddDBOToTable = "AddDBOToTable";
		public const string SuffixForSelectStoredProc = "SuffixForSelectStoredProc";
		public const string SuffixForInsertStoredProc = "SuffixForInsertStoredProc";
		public const string SuffixForUpdateStoredProc = "SuffixForUpdateStoredProc";
		public const string SuffixForDeleteStoredProc = "SuffixForDeleteStoredProc";
		public const string DefaultInputParametersToNull = "DefaultInputParametersToNull";

		public static string GetRegistryValue(string softwareString)
		{
			// OpenSubKey returns null when the key is absent; then, as for a value that is missing
			// under an existing key, the value reads back as "". The key is closed after reading.
			using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(SoftwareSubKey))
			{
				string sServer = rk == null ? "" : (string)rk.GetValue(softwareString, "");
				return sServer;
			}
		}

		public static void SetRegistryValue(string softwareString, string softwareStringValue)
		{
			// Writing opens the key for write access under HKEY_LOCAL_MACHINE, which normally
			// needs administrator rights. Every value is stored as a string, so callers turn flags
			// into text themselves. The key is created when it does not exist yet, and closed
			// after writing.
			using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(SoftwareSubKey))
			{
				rk.SetValue(softwareString, softwareStringValue);
			}
		}

	}
}
