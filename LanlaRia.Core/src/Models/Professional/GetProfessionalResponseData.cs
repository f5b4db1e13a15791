/*
 * One professional from the API: the pro record, categories via ElsaRiaCategoriesConverter, media,
 * a favourite flag, and an employee link sent under either of two keys.
 */
using System.Collections.Generic;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Professional
{
    public class GetProfessionalResponseData
	{
        [JsonProperty(PropertyName = "pro")]
		public ProfessionalData Pro { get; set; }

        [JsonProperty(PropertyName = "categories"), JsonConverter(typeof(ElsaRiaCategoriesConverter))]
		public List<CategoryData> Categories { get; set; }

        [JsonProperty(PropertyName = "media")]
        public List<ProMediaData> Media { get; set; }

        [JsonProperty(PropertyName = "adminEmployee")]
        public AdminEmployeeData TempAdminEmployee { get; set; }

        [JsonProperty(PropertyName = "employee")]
        public AdminEmployeeData TempEmployee { get; set; }

        /// <summary>
        /// Prefers employee and falls back to adminEmployee; if neither arrived it is null. Ignored
        /// when writing or reading JSON.
        /// </summary>
        [JsonIgnore]
        public AdminEmployeeData AdminEmployee => TempEmployee == null ? TempAdminEmployee : TempEmployee;

        [JsonProperty("favourite")]
        public bool IsFavorite { get; set; }
    }
}
