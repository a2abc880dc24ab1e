/*
 * Keeps a product's licence as three string values under one subkey of HKEY_LOCAL_MACHINE. The
 * value names are decrypted once, when the class is first used. GetRegistrationSettings reads all
 * three values and SetRegistryValue writes one; both expect the subkey to exist already.
 */
namespace SharedComponents.SharedObjects
{
	using Microsoft.Win32;
	using EZStoredProc;

	/// <summary>
	/// Reads and writes a product's licence values as strings under its subkey of
	/// HKEY_LOCAL_MACHINE.
	/// </summary>
	public class RegistryManager
	{
		/// <summary>
		/// The value names of the user name, the user key and the reference number.
		/// </summary>
		public static readonly string UserNameValueName = CommonFunction.GetDecryptedString("ktShbta3TCCaBs7CMWpsHg==", CommonFunction.MagicKey);
		public static readonly string UserKeyValueName = CommonFunction.GetDecryptedString("pfNmPjZSLoM=", CommonFunction.MagicKey);
		public static readonly string ReferenceNumberValueName = CommonFunction.GetDecryptedString("uaViIwHN59kAe31pQ0qpTA==", CommonFunction.MagicKey);

		private string softwareSubKey;

		public RegistryManager(string softwareSubKey)
		{
			this.softwareSubKey = softwareSubKey;
		}

		public RegistrationSettings GetRegistrationSettings()
		{
			RegistrationSettings registrationSettings = new RegistrationSettings();
			registrationSettings.UserName = this.getRegistryValue(UserNameValueName);
			registrationSettings.UserKey = this.getRegistryValue(UserKeyValueName);
			// The reference number is only tested for being non-blank and is not copied into the
			// settings.
			registrationSettings.IsUserRegistered =
				registrationSettings.UserName.Trim().Length > 0 &&
				registrationSettings.UserKey.Trim().Length > 0 &&
				this.getRegistryValue(ReferenceNumberValueName).Trim().Length > 0;
			return registrationSettings;
		}

		public void SetRegistryValue(string name, string value)
		{
			// The subkey must already exist, because OpenSubKey returns null for a missing one;
			// writing under HKEY_LOCAL_MACHINE normally needs administrator rights.
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(this.softwareSubKey, true);
			registryKey.SetValue(name, value);
		}

		private string getRegistryValue(string name)
		{
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(this.softwareSubKey);
			// A missing value reads as an empty string, so the Trim calls in
			// GetRegistrationSettings have a value to work on; a value stored with a non-string
			// kind fails this cast.
			return (string)registryKey.GetValue(name, "");
		}
	}
}
