/*
 * A plain data holder with public fields and no logic, grouping SQL Server connection details,
 * options for generating select, insert, update and delete stored procedures, and registration
 * details. Every field is public and mutable, and only ProductID, LoginMethod and IsRegistered
 * start with set values.
 */
namespace EZStoredProc
{
    public class CachedObject
    {
        public string SQLServerName;
        public string SQLServerUserName;
        public string SQLServerPassword;

        public bool AddSquareBracketsToTable;
        public bool AddSquareBracketsToStorecProc;
        public bool AddSquareBracketsToField;
        public bool AddSquareBracketsToRole;
        /// <summary>
        /// Works with RoleOrUserNameToGrantExecuteTo below, which holds the role or user name used
        /// for the grant.
        /// </summary>
        public bool GenerateGrantExecuteStatement;
        public string RoleOrUserNameToGrantExecuteTo;

        public bool GenerateSelectStoredProc;
        public bool GenerateInsertStoredProc;
        public bool GenerateUpdateStoredProc;
        public bool GenerateDeleteStoredProc;
        public bool GenerateScopeIdentityForInsertStoredProc;

        public string StoredProcPrefix;

        public bool UseIdentityFieldInWhereClause;
        public bool UsePrimaryKeysInWhereClause;

        public bool AddDBOToStoredProc;
        public bool AddDBOToTable;

        public string SuffixForSelectStoredProc;
        public string SuffixForInsertStoredProc;
        public string SuffixForUpdateStoredProc;
        public string SuffixForDeleteStoredProc;

        public bool DefaultInputParametersToNull;

        public string UserName;
        public string UserKey;
        public string ReferenceNumber;
        public int ProductID = 27262;
        /// <summary>
        /// Starts as WindowsLogin unless a caller assigns another LoginMethodEnum value.
        /// </summary>
        public LoginMethodEnum LoginMethod = LoginMethodEnum.WindowsLogin;
        /// <summary>
        /// Starts false.
        /// </summary>
        public bool IsRegistered = false;
    }
}
