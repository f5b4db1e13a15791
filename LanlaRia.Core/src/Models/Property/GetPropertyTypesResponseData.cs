/*
 * List of property types, each an id with a code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Property
{
	public class GetPropertyTypesResponseData
	{
		[JsonProperty("propertyTypes")]
		public List<PropertyType> PropertyTypes { get; set; }
	}
}
