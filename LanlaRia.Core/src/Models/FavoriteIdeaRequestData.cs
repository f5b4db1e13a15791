/*
 * Paged request for one idea: it adds ideaId beside the pagingInfo object inherited from
 * PagingInfoRequestData.
 */
using Newtonsoft.Json;

namespace LanlaRia.Core.Models
{
    public class FavoriteIdeaRequestData: PagingInfoRequestData
    {
        public FavoriteIdeaRequestData()
        {
        }

        /// <summary>
        /// The base builds PagingInfo from fetchSize and nextId, and nextId is an empty string when
        /// the caller passes none.
        /// </summary>
        public FavoriteIdeaRequestData(int fetchSize, string ideaId, string nextId = "") : base(fetchSize ,nextId)
        {
            IdeaId = ideaId;
        }

        [JsonProperty("ideaId")]
        public string IdeaId { get; set; }
    }
}
