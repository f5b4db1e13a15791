namespace LanlaRia.Core.Services.Interfaces
{
	/// <summary>
	/// Names the slots in secure storage. The name of each member is the only identity a slot has
	/// here, so renaming a member may orphan values already saved under the old name on installed
	/// devices. Reordering or inserting members shifts the underlying numbers, which matters if an
	/// implementation keys storage by number.
	/// </summary>
	public enum Keys
	{
		/// <summary>
		/// Keys with the Hk prefix hold device and sign-in state. The auth token and its expiry
		/// live in separate slots, so they must be written and removed together to stay consistent.
		/// </summary>
		HkDeviceInformation,
		HkAuthToken,
		HkAuthTokenExpiry,
		ProId,
		ProDisplayName,
		ProAvatarUrl,
		ProBusinessName,
		UserId,
		ConsumerId,
		ConsumerDisplayName,
		ConsumerAvatarUrl,
		ConsumerName,
		ConsumerFirstName,
		ConsumerLastName,
		ConsumerPhone,
		ConsumerEmail,
		ConsumerProperty,
		WalkthroughComplete,
		ProfileType,
		ProvdersAndCategories,
		Categories,
		IsProApp
	}

	/// <summary>
	/// A cross platform service for accessing the underlying secure storage service of the platform.
	/// <remarks>
	/// This service uses platform specific features (such as Android AccountManager) to store small amounts of data
	/// securely.
	/// </remarks></summary>
	public interface ISecureStorageService
	{
		/// <summary>
		/// Sets the value of a setting behind a key.
		/// </summary>
		/// <param name="key">The key to to store the value behind.</param>
		/// <param name="value">The value to store.</param>
		void SetValue(Keys key, string value);

		/// <summary>
		/// Gets the value behind the key.
		/// </summary>
		/// <returns>The value, null, if the value does not exist.</returns>
		/// <param name="key">The key the value is stored behind.</param>
		string GetValue(Keys key);

		/// <summary>
		/// Removes the value behind a key.
		/// </summary>
		/// <returns>
		/// <c>true</c>
		/// on success, else <c>false</c>.
		/// </returns>
		/// <param name="key">The key to store behind.</param>
		bool RemoveValue(Keys key);
	}
}
