/*
 * Deserializes a reply that holds one favourite idea group and a list of project groups, each
 * pairing its item with a signed media link.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class GetProjectsResponseData
    {
        [JsonProperty(PropertyName = "favourite")]
        public FavoriteGroup Favorite { get; set; }
        [JsonProperty(PropertyName = "projects")]
        public List<ProjectGroup> Projects { get; set; }

        public class FavoriteGroup
        {
            [JsonProperty(PropertyName = "idea")]
            public IdeaData Idea { get; set; }

            /// <summary>
            /// Starts as an empty SignedResourceUrl, so it is not null when the JSON has no
            /// "favouriteMedia" key.
            /// </summary>
            [JsonProperty(PropertyName = "favouriteMedia")]
            public SignedResourceUrl FavouriteMedia { get; set; } = new SignedResourceUrl();
        }

        public class ProjectGroup
        {
            [JsonProperty(PropertyName = "project")]
            public ProjectData ProjectData { get; set; }

            /// <summary>
            /// Here the "media" key maps to a single signed link named FavoriteUrl, not to a media
            /// list as in GetProjectResponseData.
            /// </summary>
            [JsonProperty(PropertyName = "media")]
            public SignedResourceUrl FavoriteUrl { get; set; } = new SignedResourceUrl();
        }
    }
}
