/*
 * Turns a table's column collection and the options read from a CachedObject into a T-SQL script
 * that drops and recreates one SELECT, INSERT, UPDATE or DELETE procedure, optionally followed by
 * a GRANT EXECUTE. Generate scans the columns once for primary-key and identity membership, then
 * walks them again. In that second pass shouldGetParam decides each parameter and
 * shouldUpdateField each SET line, while getWhereClause picks the WHERE conditions from the same
 * whole-table flags. Every list line is appended with a trailing separator, and the two length
 * fields are used to cut the last one off. All members are static and no state is kept between
 * calls.
 */
using System;
using System.Text;
using Microsoft.SqlServer.Management.Smo;

namespace EZStoredProc
{
	/// <summary>
	/// Builds the scripts for generated stored procedures.
	/// </summary>
	public class StoredProcedure
	{
		// What each list line and each WHERE condition ends in; the last one is cut off again.
		private static readonly int listSeparatorLength = ("," + Environment.NewLine).Length;
		/// <summary>
		/// With a two-character Environment.NewLine, " AND" plus the line break is 6 characters,
		/// and the list separator is 3.
		/// </summary>
		private static readonly int whereSeparatorLength = (" AND" + Environment.NewLine).Length;

		/// <summary>
		/// Every member is static, so an instance carries nothing.
		/// </summary>
		public StoredProcedure()
		{
		}

		#region public methods

		/// <summary>
		/// Generates the script for a stored procedure of the given type
		/// </summary>
		/// <param name="storedProcedureTypes"></param>
		/// <param name="colsFields"></param>
		/// <param name="sTableName"></param>
		/// <param name="cachedObject"></param>
		/// <returns></returns>
		public static string Generate(StoredProcedureTypes storedProcedureTypes, ColumnCollection colsFields, string sTableName, CachedObject cachedObject)
		{
			// The final script, which receives the other three builders once they are trimmed.
			StringBuilder sbStoredProcedure = new StringBuilder();
			// Parameter declarations, one tab-indented line per selected column.
			StringBuilder sbDeclareStoredProc = new StringBuilder();
			// The statement keyword line followed by the column or SET list.
			StringBuilder sbStoredProc = new StringBuilder();
			// Used only for INSERT, where it holds the VALUES list.
			StringBuilder sbStoredProcValues = new StringBuilder();

			// The header ends in its own GO, so the drop check that follows starts a fresh batch.
			sbStoredProcedure.Append(getCommentHeader(storedProcedureTypes, sTableName));

			string sSuffix = getSuffix(storedProcedureTypes, cachedObject);
			// For "[sales].[Orders]" this gives "Orders" and the next line gives "sales"; a name
			// with no dot keeps the owner "dbo".
			string sTableNameWithoutOwner = getTableNameWithoutOwnerPrefix(sTableName);
			string sOwner = getOwnerFromTableName(sTableName);

			string sFormattedTableName = getFormattedTableName(sTableNameWithoutOwner, cachedObject.AddSquareBracketsToTable);
			string sFormattedStoredProcedureName = getFormattedStoredProcedureName(cachedObject.AddDBOToStoredProc, cachedObject.AddSquareBracketsToStorecProc, cachedObject.StoredProcPrefix, sTableNameWithoutOwner, sOwner, sSuffix);

			// Table references use this owner prefix, while the procedure name gets only the dbo
			// prefix from getFormattedStoredProcedureName.
			string sOwnerString = getOwnerString(cachedObject.AddDBOToTable, cachedObject.AddSquareBracketsToTable, sTableNameWithoutOwner, sOwner);

			// Dropping first lets the script be rerun against a database that already holds the
			// procedure.
			sbStoredProcedure.Append(getDropStoredProcedureStatement(sFormattedStoredProcedureName));
			sbStoredProcedure.AppendFormat("CREATE PROCEDURE {0}", sFormattedStoredProcedureName);
			sbStoredProcedure.Append(Environment.NewLine);

			switch (storedProcedureTypes)
			{
				case StoredProcedureTypes.SELECT:
					sbStoredProc.AppendFormat("SELECT");
					sbStoredProc.Append(Environment.NewLine);
					break;
				case StoredProcedureTypes.INSERT:
					sbStoredProc.AppendFormat("INSERT INTO {0}{1} (", sOwnerString, sFormattedTableName);
					sbStoredProc.Append(Environment.NewLine);
					sbStoredProcValues.Append("VALUES (");
					sbStoredProcValues.Append(Environment.NewLine);
					break;
				case StoredProcedureTypes.UPDATE:
					sbStoredProc.AppendFormat("UPDATE {0}{1}", sOwnerString, sFormattedTableName);
					sbStoredProc.Append(Environment.NewLine);
					sbStoredProc.Append("SET");
					sbStoredProc.Append(Environment.NewLine);
					break;
				case StoredProcedureTypes.DELETE:
					sbStoredProc.AppendFormat("DELETE ");
					sbStoredProc.Append(Environment.NewLine);
					break;
			}

			// Need to find if identity field or primary key exists so know what in where clause
			bool bIdentityFieldExists = false;
			string sIdentiyName = "";
			bool bPrimaryKeyExists = false;

			// A separate pass is needed because the parameter, SET and WHERE choices for any
			// column depend on whether some other column is a key or an identity.
			foreach(Column colCurrent in colsFields)
			{
				if (colCurrent.InPrimaryKey == true)
				{
					bPrimaryKeyExists = true;
				}

				if (colCurrent.Identity == true)
				{
					bIdentityFieldExists = true;
					// If several columns report Identity, the last one's name is used for the
					// Scope_Identity alias.
					sIdentiyName = getFormattedFieldName(colCurrent.Name, cachedObject.AddSquareBracketsToField);
				}
			}

				// Each column goes through getParamDeclarationString here; an excluded column
				// yields an empty builder, so appending it adds nothing.
				foreach(Column colCurrent in colsFields)
			{
				string sFormattedFieldName = getFormattedFieldName(colCurrent.Name, cachedObject.AddSquareBracketsToField);
				string sVariableFieldName = getVariableFieldName(colCurrent.Name);

				sbDeclareStoredProc.Append(getParamDeclarationString(storedProcedureTypes, colCurrent, sVariableFieldName, bPrimaryKeyExists, bIdentityFieldExists, cachedObject));

				switch (storedProcedureTypes)
				{
					case StoredProcedureTypes.SELECT:
						sbStoredProc.AppendFormat("\t{0},", sFormattedFieldName);
						sbStoredProc.Append(Environment.NewLine);
						break;
					
					case StoredProcedureTypes.INSERT:
						// This is the same filter that shouldGetParam applies to INSERT. That
						// keeps the column list, the VALUES list and the declared parameters the
						// same length and in the same order.
						if(!colCurrent.Identity && colCurrent.DataType.SqlDataType != SqlDataType.Timestamp)
						{		
							sbStoredProcValues.AppendFormat("\t{0},", sVariableFieldName);
							sbStoredProcValues.Append(Environment.NewLine);
							sbStoredProc.AppendFormat("\t{0},", sFormattedFieldName);
							sbStoredProc.Append(Environment.NewLine);
						}
						break;

					case StoredProcedureTypes.UPDATE:
						// Timestamp columns are left out of SET because SQL Server does not accept
						// explicit values for them.
						if (colCurrent.DataType.SqlDataType != SqlDataType.Timestamp)
						{
							if (shouldUpdateField(colCurrent, cachedObject.UsePrimaryKeysInWhereClause, cachedObject.UseIdentityFieldInWhereClause, bPrimaryKeyExists, bIdentityFieldExists))
							{
								sbStoredProc.AppendFormat("\t{0} = {1},", sFormattedFieldName, sVariableFieldName);
								sbStoredProc.Append(Environment.NewLine);
							}
						}
						break;
				}
			}

			// Every parameter declaration ends in a comma and Environment.NewLine; removing that
			// separator drops the trailing comma with it.
			if (sbDeclareStoredProc.Length > 0)
			{
				// Remove trims the builder in place and returns it, so the trimmed text is what
				// gets appended.
				sbStoredProcedure.Append(sbDeclareStoredProc.Remove(sbDeclareStoredProc.Length - listSeparatorLength, listSeparatorLength));
			}

			sbStoredProcedure.Append(Environment.NewLine);
			sbStoredProcedure.Append("AS");
			sbStoredProcedure.Append(Environment.NewLine);
			sbStoredProcedure.Append(Environment.NewLine);
			// The statement builder always holds at least the keyword line, and each column line
			// ends in a comma and Environment.NewLine, so removing that separator strips the last
			// comma. When no column line was added, such as DELETE or an INSERT with only identity
			// and timestamp columns, the removed characters come from the keyword line instead.
			sbStoredProcedure.Append(sbStoredProc.Remove(sbStoredProc.Length - listSeparatorLength, listSeparatorLength));

			if (storedProcedureTypes == StoredProcedureTypes.INSERT)
			{
				// Closes the column list opened by "INSERT INTO ... (" before the VALUES list
				// starts.
				sbStoredProcedure.Append(")");
				sbStoredProcedure.Append(Environment.NewLine);
				// The VALUES list follows the same rule, so its last comma is dropped before the
				// closing parenthesis.
				sbStoredProcedure.Append(sbStoredProcValues.Remove(sbStoredProcValues.Length - listSeparatorLength, listSeparatorLength));
				sbStoredProcedure.Append(")");
				sbStoredProcedure.Append(Environment.NewLine);

				// The Scope_Identity select is emitted only when the table has an identity column
				// and the option is on. The identity column's formatted name serves as the result
				// column alias.
				if (bIdentityFieldExists)
				{
					if (cachedObject.GenerateScopeIdentityForInsertStoredProc)
					{
						sbStoredProcedure.Append(Environment.NewLine);
						sbStoredProcedure.Append("SELECT Scope_Identity() As " + sIdentiyName);
					}
				}
			}
			else if (storedProcedureTypes == StoredProcedureTypes.UPDATE)
			{						
				// The UPDATE's WHERE clause follows the SET list directly, because getWhereClause
				// starts with its own line break.
				sbStoredProcedure.Append(getWhereClause(colsFields, bPrimaryKeyExists, bIdentityFieldExists, cachedObject));
			}
			else if (storedProcedureTypes == StoredProcedureTypes.SELECT || storedProcedureTypes == StoredProcedureTypes.DELETE)
			{
				// SELECT and DELETE name the table after the column list. For DELETE the keyword
				// line was trimmed to "DELETE", so the FROM line follows it.
				sbStoredProcedure.Append(Environment.NewLine);
				sbStoredProcedure.Append("FROM");
				sbStoredProcedure.Append(Environment.NewLine);
				sbStoredProcedure.Append("\t" + sOwnerString + sFormattedTableName);
				sbStoredProcedure.Append(getWhereClause(colsFields, bPrimaryKeyExists, bIdentityFieldExists, cachedObject)); 
			}

			sbStoredProcedure.Append(Environment.NewLine);
			sbStoredProcedure.Append(Environment.NewLine);
			// GO ends the CREATE PROCEDURE batch, so the optional GRANT runs after the procedure
			// exists.
			sbStoredProcedure.Append("GO");
			sbStoredProcedure.Append(Environment.NewLine);
			sbStoredProcedure.Append(Environment.NewLine);

			if (cachedObject.GenerateGrantExecuteStatement)
			{
				// The role's brackets are controlled by their own option. The procedure name is
				// the same formatted string used in the drop and create statements.
				string sUserName = getFormattedRoleOrUserName(cachedObject.RoleOrUserNameToGrantExecuteTo, cachedObject.AddSquareBracketsToRole);
				sbStoredProcedure.Append("GRANT EXECUTE ON " + sFormattedStoredProcedureName + " TO " + sUserName);
				sbStoredProcedure.Append(Environment.NewLine + Environment.NewLine);
				sbStoredProcedure.Append("GO");
				sbStoredProcedure.Append(Environment.NewLine + Environment.NewLine);
			}

			return sbStoredProcedure.ToString();
		}

		#endregion

		#region private methods

		/// <summary>
		/// Identity columns are never put in SET. A column outside the primary key is put in SET on
		/// every path. A non-identity key column is put in SET only when the identity-in-WHERE
		/// option is on and the table also has an identity column.
		/// </summary>
		private static bool shouldUpdateField(Column colCurrent, bool usePrimaryKeysInWhereClause, bool useIdentityFieldInWhereClause, bool primaryKeyFound, bool identityFieldFound)
		{
			bool update = false;

			if (colCurrent.Identity == false && usePrimaryKeysInWhereClause == true && colCurrent.InPrimaryKey == false)
			{
				update = true;
			}
			else if (colCurrent.Identity == false && useIdentityFieldInWhereClause == true && colCurrent.InPrimaryKey == true)
			{
				if (primaryKeyFound == false && colCurrent.InPrimaryKey == false)
				{
					update = true;
				}
				else if (primaryKeyFound == true && identityFieldFound == true && colCurrent.InPrimaryKey == true) 
				{
					update = true;
				}
			}
			else
			{
				if (colCurrent.Identity == false && colCurrent.InPrimaryKey == false)
				{
					update = true;
				}
			}

			return update;
		}

		/// <summary>
		/// Used for column references and the identity alias; parameter names come from
		/// getVariableFieldName instead.
		/// </summary>
		private static string getFormattedFieldName(string originalFieldName, bool addSquareBracketsToField)
		{
			if (addSquareBracketsToField)
			{
				return "[" + originalFieldName + "]";
			}
			else
			{
				return originalFieldName;
			}
		}

		/// <summary>
		/// Declarations, VALUES, SET and WHERE all build parameter names through this function, so
		/// the names they use agree.
		/// </summary>
		private static string getVariableFieldName(string originalFieldName)
		{
			return "@" + CommonFunction.StripOffOffensiveCharacters(originalFieldName);
		}

		/// <summary>
		/// Builds the drop check for the procedure name as formatted, for example
		/// "[dbo].[usp_Orders_Select]". The trailing GO separates it from CREATE PROCEDURE, which
		/// T-SQL requires to open its own batch.
		/// </summary>
		private static string getDropStoredProcedureStatement(string storedProcedureName)
		{
			string sDrop = "if exists (select * from dbo.sysobjects where id = object_id(N'" + storedProcedureName + "') and OBJECTPROPERTY(id, N'IsProcedure') = 1)" + Environment.NewLine;
			sDrop = sDrop + "drop procedure " + storedProcedureName + Environment.NewLine;
			sDrop = sDrop + "GO" + Environment.NewLine + Environment.NewLine;
			return sDrop;
		}

		/// <summary>
		/// "[sales].[Orders]" has its first dot at index 7, so Remove(0, 8) leaves "[Orders]",
		/// which becomes "Orders". With no dot IndexOf gives -1 and nothing is removed.
		/// </summary>
		private static string getTableNameWithoutOwnerPrefix(string tableName)
		{
			int iIndexOld = tableName.IndexOf(".");
			string sTableName = tableName.Remove(0, iIndexOld + 1).Replace("[", "").Replace("]", "");
			
			return sTableName;
		}

		/// <summary>
		/// Text before the first dot, without brackets, is the owner; "Orders" alone gives "dbo".
		/// </summary>
		private static string getOwnerFromTableName(string tableName)
		{
			int iIndexOld = tableName.IndexOf(".");
			if (iIndexOld >= 0)
			{
				string sOwner = tableName.Substring(0, iIndexOld).Replace("[", "").Replace("]", "");
				return sOwner;
			}
			else
			{
				return "dbo";
			}
		}

		/// <summary>
		/// A non-dbo owner replaces any dbo prefix. For example, owner "sales" with brackets gives
		/// "[sales].". Owner "dbo", compared case-insensitively, gives "[dbo]." or "dbo." when the
		/// dbo option is set, and "" otherwise.
		/// </summary>
		private static string getOwnerString(bool needsdbo, bool addSquareBrackets, string tableNameWithoutOwnerPrefix, string owner)
		{
			string sOwnerString = "";

			if (needsdbo)
			{
				sOwnerString = getdboString(needsdbo, addSquareBrackets);
			}

			if (owner.ToLower() != "dbo")
			{
				if (addSquareBrackets)
				{
					sOwnerString = "[" + owner + "].";
				}
				else
				{
					sOwnerString = owner + ".";
				}
			}

			return sOwnerString;
		}

		/// <summary>
		/// Returns "", "dbo." or "[dbo]." depending on the two flags.
		/// </summary>
		private static string getdboString(bool needsdbo, bool addSquareBrackets)
		{
			string sdboString = "";

			if (needsdbo)
			{
				sdboString = "dbo";
				if (addSquareBrackets)
				{
					sdboString = "[" + sdboString + "]";
				}
				sdboString += ".";
			}

			return sdboString;
		}

		private static string getFormattedRoleOrUserName(string roleOrUserName, bool addBrackets)
		{
			if (addBrackets)
			{
				return "[" + roleOrUserName + "]";
			}
			else
			{
				return roleOrUserName;
			}
		}
			
		/// <summary>
		/// The dbo prefix follows the procedure bracket option, not the table's. For example,
		/// prefix "usp_", table "Orders" and suffix "_Select" with brackets and dbo give
		/// "[dbo].[usp_Orders_Select]". The prefix is trimmed only on the unbracketed path.
		/// </summary>
		private static string getFormattedStoredProcedureName(bool needsdbo, bool addSqureBracketsToStoredProcedure, string storedProcPrefix, string tableNameWithoutOwnerPrefix, string owner, string suffix)
		{
			String sdbo = getdboString( needsdbo, addSqureBracketsToStoredProcedure);

			if (addSqureBracketsToStoredProcedure)
			{
				return sdbo + "[" + storedProcPrefix + tableNameWithoutOwnerPrefix + suffix + "]";
			}
			else
			{
				return sdbo + storedProcPrefix.Trim() + tableNameWithoutOwnerPrefix + suffix;
			}
		}

		/// <summary>
		/// Without brackets any remaining square brackets are stripped, so "Orders" and "[Orders]"
		/// both give "Orders".
		/// </summary>
		private static string getFormattedTableName(string unformattedTableName, bool addSquareBracketsToTable)
		{
			if (addSquareBracketsToTable)
			{
				return "[" + unformattedTableName + "]";
			}
			else
			{
				return unformattedTableName.Replace("[", "").Replace("]", "");
			}
		}

		private static string getCommentHeader(StoredProcedureTypes storedProcedureTypes, string tableName)
		{
			string sCommentHeader = "-- ***********************************************************" + Environment.NewLine;
			// The table name is written exactly as passed in, including any owner part.
			sCommentHeader += "-- " + getStoredProcedureTypeString(storedProcedureTypes) + " Stored Procedure for " + tableName + " table." + Environment.NewLine;
			sCommentHeader += "-- ***********************************************************" + Environment.NewLine;
			sCommentHeader += "GO";
			sCommentHeader += Environment.NewLine + Environment.NewLine;
		
			return sCommentHeader;
		}

		private static string getStoredProcedureTypeString(StoredProcedureTypes storedProcedureTypes)
		{
			// Any value outside the four handled cases is labelled "INSERT".
			string sItemType = "INSERT";

			switch (storedProcedureTypes)
			{
				case StoredProcedureTypes.INSERT:
					sItemType = "INSERT";
					break;

				case StoredProcedureTypes.SELECT:
					sItemType = "SELECT";
					break;

				case StoredProcedureTypes.UPDATE:
					sItemType = "UPDATE";
					break;

				case StoredProcedureTypes.DELETE:
					sItemType = "DELETE";
					break;
			}

			return sItemType;
		}

		/// <summary>
		/// Picks the configured suffix for the type; unhandled types get an empty suffix.
		/// </summary>
		private static string getSuffix(StoredProcedureTypes storedProcedureTypes, CachedObject cachedObject)
		{
			string sSuffix = "";

			switch (storedProcedureTypes)
			{
				case StoredProcedureTypes.SELECT:
					sSuffix = cachedObject.SuffixForSelectStoredProc;
					break;

				case StoredProcedureTypes.INSERT:
					sSuffix = cachedObject.SuffixForInsertStoredProc;
					break;

				case StoredProcedureTypes.UPDATE:
					sSuffix = cachedObject.SuffixForUpdateStoredProc;
					break;

				case StoredProcedureTypes.DELETE:
					sSuffix = cachedObject.SuffixForDeleteStoredProc;
					break;
			}

			return sSuffix;
		}

		/// <summary>
		/// Returns an empty builder for a column that gets no parameter, so the caller can append
		/// the result unconditionally.
		/// </summary>
		private static StringBuilder getParamDeclarationString(StoredProcedureTypes storedProcedureTypes, Column colCurrent, string variableFieldName, bool primaryKeyFound, bool identityFieldFound, CachedObject cachedObject)
		{
			StringBuilder sbParams = new StringBuilder();

				if (shouldGetParam(storedProcedureTypes, colCurrent, primaryKeyFound, identityFieldFound, cachedObject))
				{
					sbParams = returnParamDeclarationStringBuilder(colCurrent, variableFieldName, storedProcedureTypes, cachedObject.DefaultInputParametersToNull);
				}

			return sbParams;
		}

		/// <summary>
		/// For INSERT, every non-identity, non-timestamp column gets a parameter. For UPDATE, every
		/// non-timestamp column does, except an identity column outside the key when the identity
		/// option is off and the table has a primary key. The SELECT and DELETE rules match
		/// getWhereClause case for case, so each WHERE condition has a declared parameter.
		/// </summary>
		private static bool shouldGetParam(StoredProcedureTypes storedProcedureTypes, Column colCurrent, bool primaryKeyFound, bool identityFieldFound, CachedObject cachedObject)
		{
			bool getParam = false;

			if (storedProcedureTypes == StoredProcedureTypes.INSERT)
			{
				if(!colCurrent.Identity && colCurrent.DataType.SqlDataType != SqlDataType.Timestamp)
				{	
					getParam = true;
				}
			}
			else if (storedProcedureTypes == StoredProcedureTypes.UPDATE)
			{
				if (colCurrent.DataType.SqlDataType != SqlDataType.Timestamp)
				{
					// Regular Field
					if(!colCurrent.Identity && !colCurrent.InPrimaryKey)
					{
						getParam = true;
					}
					// Identity Only
					else if (colCurrent.Identity && colCurrent.InPrimaryKey)
					{
						getParam = true;
					}
					else if ((colCurrent.Identity && cachedObject.UseIdentityFieldInWhereClause) || colCurrent.InPrimaryKey)
					{
						getParam = true;
					}
					else if (colCurrent.Identity && identityFieldFound && primaryKeyFound == false)
					{
						getParam = true;
					}
				}
			}
			else if (storedProcedureTypes == StoredProcedureTypes.SELECT || storedProcedureTypes == StoredProcedureTypes.DELETE)
			{
				// A table with neither a primary key nor an identity column gets no parameters for
				// SELECT or DELETE, matching its missing WHERE clause.
				if (primaryKeyFound || identityFieldFound)
				{
					if (primaryKeyFound && identityFieldFound == false && colCurrent.InPrimaryKey)
					{
						getParam = true;
					}
					else if (primaryKeyFound == false && identityFieldFound && colCurrent.Identity)
					{
						getParam = true;
					}
					else if (primaryKeyFound && identityFieldFound)
					{
						if(colCurrent.Identity && colCurrent.InPrimaryKey)
						{
							getParam = true;
						}
						else if (colCurrent.Identity && colCurrent.InPrimaryKey == false && cachedObject.UseIdentityFieldInWhereClause)
						{
							getParam = true;
						}
						else if (colCurrent.Identity == false && colCurrent.InPrimaryKey && cachedObject.UsePrimaryKeysInWhereClause)
						{
							getParam = true;
						}
					}
				}
			}

			return getParam;
		}

		/// <summary>
		/// Produces one declaration line such as "\t@Price Decimal(18,2) = Null," with the
		/// separator that Generate trims from the last line.
		/// </summary>
		private static StringBuilder returnParamDeclarationStringBuilder(Column colCurrent, string variableFieldName, StoredProcedureTypes storedProcedureTypes, bool defaultInputParametersToNull)
		{
			StringBuilder sbParams = new StringBuilder();
	 
			// The SqlDataType enum name is written as the SQL type name, so it must match T-SQL
			// spelling. The (max) types drop their "Max" ending, e.g. NVarCharMax is written as
			// NVarChar(MAX).
			bool isMaxType = colCurrent.DataType.SqlDataType == SqlDataType.NVarCharMax ||
				colCurrent.DataType.SqlDataType == SqlDataType.VarCharMax || colCurrent.DataType.SqlDataType == SqlDataType.VarBinaryMax;
			sbParams.AppendFormat("\t{0} {1}", variableFieldName, isMaxType ? colCurrent.DataType.SqlDataType.ToString().Replace("Max", "") : colCurrent.DataType.SqlDataType.ToString());

			if (colCurrent.DataType.SqlDataType == SqlDataType.Char || colCurrent.DataType.SqlDataType == SqlDataType.NChar ||
				colCurrent.DataType.SqlDataType == SqlDataType.NVarChar || colCurrent.DataType.SqlDataType == SqlDataType.VarChar ||
				colCurrent.DataType.SqlDataType == SqlDataType.Binary || colCurrent.DataType.SqlDataType == SqlDataType.VarBinary || isMaxType)
			{
				int iLength = colCurrent.DataType.MaximumLength;
				string sLength = iLength.ToString();
				// MaximumLength 0 and the (max) types are written as MAX. For example an nvarchar
				// of length 50 gives "(50)", and length 0 gives "(MAX)".
				if (sLength == "0" || isMaxType)
				{
					sLength = "MAX";
				}
				sbParams.Append("(" + sLength + ")");
			}
			else if (colCurrent.DataType.SqlDataType == SqlDataType.Decimal || colCurrent.DataType.SqlDataType == SqlDataType.Numeric)
			{
				// Precision then scale, so a decimal(18,2) column gives "(18,2)".
				sbParams.AppendFormat("({0},{1})", colCurrent.DataType.NumericPrecision, colCurrent.DataType.NumericScale);
			}

			// Defaults to Null apply only to INSERT and UPDATE parameters; SELECT and DELETE
			// parameters stay required.
			if (defaultInputParametersToNull && (storedProcedureTypes == StoredProcedureTypes.UPDATE || storedProcedureTypes == StoredProcedureTypes.INSERT))
			{
				sbParams.Append(" = Null");
			}

			sbParams.Append(",");
			sbParams.Append(Environment.NewLine);

			return sbParams;
		}

		/// <summary>
		/// Builds the WHERE clause from the same table-level flags used by shouldGetParam. It
		/// starts with a line break, so it can follow the FROM line or the trimmed SET list.
		/// </summary>
		private static StringBuilder getWhereClause(ColumnCollection colsFields, bool primaryKeyFound, bool identityFieldFound, CachedObject cachedObject)
		{
			StringBuilder sbWhere = new StringBuilder();
			sbWhere.Append(Environment.NewLine);

			// With neither a key nor an identity column, only the line break is returned and the
			// statement affects every row.
			if (primaryKeyFound || identityFieldFound)
			{
				sbWhere.Append("WHERE");
				sbWhere.Append(Environment.NewLine);

				if (primaryKeyFound && identityFieldFound == false)
				{
					foreach (Column colCurrent in colsFields)
					{
						if (colCurrent.InPrimaryKey)
						{       
							sbWhere.Append(getFieldForWhereClause(colCurrent.Name, cachedObject.AddSquareBracketsToField));
						}
					}
					// Each condition ends in " AND" and Environment.NewLine, which are removed from
					// the last condition.
					sbWhere.Remove(sbWhere.Length - whereSeparatorLength, whereSeparatorLength);
				}
				else  if (primaryKeyFound == false && identityFieldFound)
				{
					foreach (Column colCurrent in colsFields)
					{
						if (colCurrent.Identity)
						{       
							sbWhere.Append(getFieldForWhereClause(colCurrent.Name, cachedObject.AddSquareBracketsToField));
						}
					}
					sbWhere.Remove(sbWhere.Length - whereSeparatorLength, whereSeparatorLength);
				}
				else if (primaryKeyFound && identityFieldFound)
				{
					// When a table has both, an identity key column is always used. An identity
					// column outside the key is used only with the identity option, and a
					// non-identity key column only with the primary-key option.
					foreach (Column colCurrent in colsFields)
					{
						if (colCurrent.Identity && colCurrent.InPrimaryKey)
						{
							sbWhere.Append(getFieldForWhereClause(colCurrent.Name, cachedObject.AddSquareBracketsToField));
						}
						else if (colCurrent.Identity && colCurrent.InPrimaryKey == false && cachedObject.UseIdentityFieldInWhereClause)
						{
							sbWhere.Append(getFieldForWhereClause(colCurrent.Name, cachedObject.AddSquareBracketsToField));
						}
						else if (colCurrent.Identity == false && colCurrent.InPrimaryKey && cachedObject.UsePrimaryKeysInWhereClause)
						{
							sbWhere.Append(getFieldForWhereClause(colCurrent.Name, cachedObject.AddSquareBracketsToField));
						}
					}
					// If neither option selects a column, the WHERE line itself loses its last
					// characters and no condition follows it.
					sbWhere.Remove(sbWhere.Length - whereSeparatorLength, whereSeparatorLength);
				}
			}

			return sbWhere;
		}

		private static string getFieldForWhereClause(string fieldName, bool addSquareBracketsToField)
		{
			return "\t" + getFormattedFieldName(fieldName, addSquareBracketsToField) + " = " + getVariableFieldName(fieldName) + " AND" + Environment.NewLine;
		}
		#endregion
	}
}
