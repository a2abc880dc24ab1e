/*
 * Generates scripts from tables of the rules database and compares them with expected text, one
 * option at a time. Each generate call connects a new helper, and every test starts from
 * defaults() and changes only the options it checks. The cases cover a table with only a primary
 * key, one with only an identity, one with both, one with neither, and one whose owner is not dbo.
 */
using Xunit;

namespace EZStoredProc.Tests
{
	/// <summary>
	/// The rules of StoredProcedure.Generate, on tables the SQL Server stand-in serves.
	/// </summary>
	public class StoredProcedureTests
	{
		/// <summary>
		/// The options as the registry defaults set them.
		/// </summary>
		private static CachedObject defaults()
		{
			// Generate is handed the kind, so the per-kind switches are not set here.
			CachedObject options = new CachedObject();
			options.AddSquareBracketsToTable = options.AddSquareBracketsToStorecProc = options.AddSquareBracketsToField = options.AddSquareBracketsToRole = true;
			options.GenerateGrantExecuteStatement = true;
			options.RoleOrUserNameToGrantExecuteTo = "public";
			options.GenerateScopeIdentityForInsertStoredProc = true;
			options.StoredProcPrefix = "sproc_";
			options.UseIdentityFieldInWhereClause = options.UsePrimaryKeysInWhereClause = true;
			options.AddDBOToStoredProc = options.AddDBOToTable = true;
			options.SuffixForSelectStoredProc = "Select";
			options.SuffixForInsertStoredProc = "Insert";
			options.SuffixForUpdateStoredProc = "Update";
			options.SuffixForDeleteStoredProc = "Delete";
			options.DefaultInputParametersToNull = true;
			return options;
		}

		private static string generate(StoredProcedureTypes type, string table, CachedObject options)
		{
			SQLSMOHelper helper = new SQLSMOHelper();
			// Each call makes a new helper connected to the test server; choosing the database and
			// then the table gives Fields for that table.
			helper.Connect(TestHelper.Server, "", "", true);
			helper.Database = "rules";
			helper.Table = table;
			return StoredProcedure.Generate(type, helper.Fields, helper.Table, options);
		}

		[Fact]
		public void PrimaryKeyOnly()
		{
			// The full SELECT has the drop-if-exists guard, the primary key as its only parameter
			// and WHERE term, every column listed, and the grant, with each part closed by GO.
			Assert.Equal(
				"-- ***********************************************************\n" +
				"-- SELECT Stored Procedure for PkOnly table.\n" +
				"-- ***********************************************************\n" +
				"GO\n\n" +
				"if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[sproc_PkOnlySelect]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)\n" +
				"drop procedure [dbo].[sproc_PkOnlySelect]\n" +
				"GO\n\n" +
				"CREATE PROCEDURE [dbo].[sproc_PkOnlySelect]\n" +
				"\t@Code NChar(10)\n" +
				"AS\n\n" +
				"SELECT\n\t[Code],\n\t[Name],\n\t[Data]\n" +
				"FROM\n\t[dbo].[PkOnly]\n" +
				"WHERE\n\t[Code] = @Code\n\n" +
				"GO\n\n" +
				"GRANT EXECUTE ON [dbo].[sproc_PkOnlySelect] TO [public]\n\n" +
				"GO\n\n",
				generate(StoredProcedureTypes.SELECT, "PkOnly", defaults()));
			Assert.Contains("AS\n\nDELETE\nFROM\n\t[dbo].[PkOnly]\nWHERE\n\t[Code] = @Code\n\nGO",
				generate(StoredProcedureTypes.DELETE, "PkOnly", defaults()));
			// UPDATE sets only the columns outside the key, which moves to WHERE.
			Assert.Contains("UPDATE [dbo].[PkOnly]\nSET\n\t[Name] = @Name,\n\t[Data] = @Data\nWHERE\n\t[Code] = @Code\n\nGO",
				generate(StoredProcedureTypes.UPDATE, "PkOnly", defaults()));
		}

		[Fact]
		public void IdentityOnlyLeavesIdentityAndTimestampOutOfInsertAndSelectsScopeIdentity()
		{
			// Id is an identity and Stamp a timestamp, so neither is an INSERT parameter or
			// column; Scope_Identity returns the new Id.
			Assert.Contains("CREATE PROCEDURE [dbo].[sproc_IdOnlyInsert]\n\t@Name VarChar(20) = Null\nAS\n\n" +
				"INSERT INTO [dbo].[IdOnly] (\n\t[Name])\nVALUES (\n\t@Name)\n\nSELECT Scope_Identity() As [Id]\n\nGO",
				generate(StoredProcedureTypes.INSERT, "IdOnly", defaults()));
			// SELECT still lists the identity and timestamp columns.
			Assert.Contains("\t@Id Int\nAS\n\nSELECT\n\t[Id],\n\t[Name],\n\t[Stamp]\nFROM\n\t[dbo].[IdOnly]\nWHERE\n\t[Id] = @Id\n\nGO",
				generate(StoredProcedureTypes.SELECT, "IdOnly", defaults()));

			CachedObject options = defaults();
			options.GenerateScopeIdentityForInsertStoredProc = false;
			Assert.DoesNotContain("Scope_Identity", generate(StoredProcedureTypes.INSERT, "IdOnly", options));
		}

		/// <summary>
		/// Table Both has identity Id and primary key Code. Each option that is on adds its column
		/// as a parameter and a WHERE term, and the terms are joined by AND when both are on.
		/// </summary>
		[Theory]
		[InlineData(true, false, "\t@Id Int\nAS", "WHERE\n\t[Id] = @Id\n\nGO")]
		[InlineData(false, true, "\t@Code Char(5)\nAS", "WHERE\n\t[Code] = @Code\n\nGO")]
		[InlineData(true, true, "\t@Id Int,\n\t@Code Char(5)\nAS", "WHERE\n\t[Id] = @Id AND\n\t[Code] = @Code\n\nGO")]
		public void PrimaryKeyAndIdentityFollowTheWhereOptions(bool useIdentity, bool usePrimaryKeys, string parameters, string where)
		{
			CachedObject options = defaults();
			options.UseIdentityFieldInWhereClause = useIdentity;
			options.UsePrimaryKeysInWhereClause = usePrimaryKeys;
			string script = generate(StoredProcedureTypes.SELECT, "Both", options);
			Assert.Contains("[sproc_BothSelect]\n" + parameters, script);
			Assert.Contains(where, script);
		}

		[Fact]
		public void NeitherKeyGivesNoParametersAndNoWhereClause()
		{
			// With no key, the parameter line and the WHERE body are empty, which leaves the bare
			// line breaks seen here.
			string script = generate(StoredProcedureTypes.DELETE, "Neither", defaults());
			Assert.Contains("CREATE PROCEDURE [dbo].[sproc_NeitherDelete]\n\nAS\n\nDELETE\nFROM\n\t[dbo].[Neither]\n\n\nGO", script);
			Assert.DoesNotContain("WHERE", script);
		}

		[Fact]
		public void LengthsDecimalPrecisionAndNullDefaultsOnlyOnInsertAndUpdate()
		{
			// Lengths, MAX, and decimal precision and scale come from the columns; each parameter
			// gets = Null on INSERT and UPDATE only.
			Assert.Contains("\t@Code NChar(10) = Null,\n\t@Name NVarChar(50) = Null,\n\t@Data VarBinary(MAX) = Null\nAS",
				generate(StoredProcedureTypes.INSERT, "PkOnly", defaults()));
			Assert.Contains("\t@Id Int = Null,\n\t@Code Char(5) = Null,\n\t@Price Decimal(10,4) = Null\nAS",
				generate(StoredProcedureTypes.UPDATE, "Both", defaults()));
			Assert.Contains("\t@Name NVarChar(10) = Null,\n\t@Qty Numeric(9,3) = Null\nAS", generate(StoredProcedureTypes.INSERT, "Neither", defaults()));
			Assert.DoesNotContain("= Null", generate(StoredProcedureTypes.DELETE, "PkOnly", defaults()));

			CachedObject options = defaults();
			options.DefaultInputParametersToNull = false;
			Assert.DoesNotContain("= Null", generate(StoredProcedureTypes.INSERT, "PkOnly", options));
		}

		[Fact]
		public void BracketsOwnerPrefixSuffixAndGrant()
		{
			CachedObject options = defaults();
			options.AddSquareBracketsToTable = options.AddSquareBracketsToStorecProc = options.AddSquareBracketsToField = options.AddSquareBracketsToRole = false;
			options.AddDBOToStoredProc = options.AddDBOToTable = false;
			// The prefix's leading space is dropped: prefix, table and suffix give usp_PkOnly_Get,
			// with no brackets and no dbo.
			options.StoredProcPrefix = " usp_";
			options.SuffixForSelectStoredProc = "_Get";
			options.RoleOrUserNameToGrantExecuteTo = "readers";
			string script = generate(StoredProcedureTypes.SELECT, "PkOnly", options);
			Assert.Contains("CREATE PROCEDURE usp_PkOnly_Get\n\t@Code NChar(10)\nAS\n\nSELECT\n\tCode,\n\tName,\n\tData\nFROM\n\tPkOnly\nWHERE\n\tCode = @Code", script);
			Assert.Contains("GRANT EXECUTE ON usp_PkOnly_Get TO readers", script);

			// An owner other than dbo stands before the table whatever the dbo option says.
			Assert.Contains("FROM\n\tsales.Orders\n", generate(StoredProcedureTypes.SELECT, "sales.Orders", options));
			// With default options the owner is bracketed before the table, while the procedure
			// keeps dbo and is named from the table alone.
			Assert.Contains("CREATE PROCEDURE [dbo].[sproc_OrdersSelect]\n\t@OrderId Int\nAS\n\nSELECT\n\t[OrderId],\n\t[Total]\nFROM\n\t[sales].[Orders]\n",
				generate(StoredProcedureTypes.SELECT, "sales.Orders", defaults()));

			options.GenerateGrantExecuteStatement = false;
			// With grant off, no GRANT line is written.
			Assert.DoesNotContain("GRANT", generate(StoredProcedureTypes.SELECT, "PkOnly", options));
		}
	}
}
