namespace EZStoredProc
{
	/// <summary>
	/// The login method as stored in the registry: "1" for SQL Server login, "2" for Windows login.
	/// </summary>
	public enum LoginMethodEnum
	{
		SQLServerLogin = 1,
		WindowsLogin = 2
	}
}
