/*
 * Space records for a property in three shapes sharing the abstract base's space type id and
 * property id: one adds a total count, one a description, and one a description plus a space id.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public abstract class ConsumerSpaceTypeData
	{
	    [JsonProperty("spaceTypeId")]
	    public string SpaceTypeId { get; set; }

	    [JsonProperty("propertyId")]
	    public string PropertyId { get; set; }
	}

	public class InterviewConsumerSpaceTypeData : ConsumerSpaceTypeData
	{
		/// <summary>
		/// Each subclass constructor fills the inherited ids itself, since the base has no
		/// constructor taking them.
		/// </summary>
		public InterviewConsumerSpaceTypeData(string spaceTypeId, string propertyId, int total)
		{
			SpaceTypeId = spaceTypeId;
			PropertyId = propertyId;
		    Total = total;
		}

        [JsonProperty("total")]
	    public int Total { get; set; }
	}

	public class AddConsumerSpaceTypeData : ConsumerSpaceTypeData
	{
		public AddConsumerSpaceTypeData(string spaceTypeId, string propertyId, string description)
		{
			SpaceTypeId = spaceTypeId;
			PropertyId = propertyId;
			Description = description;
		}

		[JsonProperty("description")]
		public string Description { get; set; }
	}

	public class FullConsumerSpaceTypeData : AddConsumerSpaceTypeData
	{
		/// <summary>
		/// Passes type, property and description to AddConsumerSpaceTypeData's constructor, then
		/// sets the space id.
		/// </summary>
		public FullConsumerSpaceTypeData(string spaceId, string spaceTypeId, string propertyId, string description) : base(spaceTypeId, propertyId, description)
		{
			SpaceId = spaceId;
		}

		[JsonProperty("spaceId")]
		public string SpaceId { get; set; }
	}
}
