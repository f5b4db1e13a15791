/*
 * Response listing added pro ids, nested as a list of string lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class AddPropertyContactResponseData
	{
		[JsonProperty("proIds")]
		public List<List<string>> ProIds { get; set; }
		
	}
}
