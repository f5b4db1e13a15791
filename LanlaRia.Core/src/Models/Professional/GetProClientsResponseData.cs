/*
 * Page of a professional's clients read from the users key, each a user profile with an integer
 * distance, plus the total count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using LanlaRia.Core.Models.User;

namespace LanlaRia.Core.Models.Professional
{
	public class GetProClientsResponseData
	{
		[JsonProperty("users")]
		public List<ProClient> Clients { get; set; }

		[JsonProperty("total")]
		public int Total { get; set; }

		public class ProClient
		{
			[JsonProperty("userProfile")]
			public UserProfileData Profile { get; set; }

			[JsonProperty("distance")]
			public int Distance { get; set; }
		}
	}
}
