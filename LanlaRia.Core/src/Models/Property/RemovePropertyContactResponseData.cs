/*
 * Response listing removed pro ids under the proIds key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class RemovePropertyContactResponseData
	{
		[JsonProperty("proIds")]
		public List<string> ProIds { get; set; }
	}
}
