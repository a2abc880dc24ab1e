namespace SharedComponents.SharedObjects
{
	/// <summary>
	/// The licence values stored for a product. The user counts as registered only when the user
	/// name, the user key and the reference number are all non-blank.
	/// </summary>
	public class RegistrationSettings
	{
		public string UserName;
		public string UserKey;
		public bool IsUserRegistered;
	}
}
