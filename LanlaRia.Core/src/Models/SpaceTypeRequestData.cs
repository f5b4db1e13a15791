/*
 * Paged request scoped to one space type, with spaceTypeId beside the inherited pagingInfo.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class SpaceTypeRequestData : PagingInfoRequestData
    {
        public SpaceTypeRequestData()
        {
        }

        /// <summary>
        /// Forwards fetchSize and nextId to the base, which builds PagingInfo.
        /// </summary>
        public SpaceTypeRequestData(int fetchSize, string spaceTypeId, string nextId = "") : base(fetchSize, nextId)
        {
            SpaceTypeId = spaceTypeId;
        }

        [JsonProperty("spaceTypeId")]
        public string SpaceTypeId { get; set; }
    }
}
