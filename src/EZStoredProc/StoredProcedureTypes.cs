namespace EZStoredProc
{
	/// <summary>
	/// The kinds of stored procedure that can be generated for a table.
	/// </summary>
	public enum StoredProcedureTypes
	{
		SELECT,
		INSERT,
		UPDATE,
		DELETE
	}
}
