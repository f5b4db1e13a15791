/*
 * Bundles a project with its media list under the JSON keys "project" and "media".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Ideas
{
    public class SaveProjectData
    {
        [JsonProperty(PropertyName = "project")]
        public ProjectData Project { get; set; }
        [JsonProperty(PropertyName = "media")]
        public List<ProjectMediaData> Media { get; set; }

        public SaveProjectData()
        {

        }

        /// <summary>
        /// Keeps the given list reference itself, so later changes to that list show up in Media.
        /// </summary>
        public SaveProjectData(ProjectData project, List<ProjectMediaData>  media)
        {
            Project = project;
            Media = media;
        }
    }
}
