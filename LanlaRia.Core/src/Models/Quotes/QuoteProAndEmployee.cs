/*
 * A quote and pro pair that also carries an employee link under employee.
 */
using LanlaRia.Core.Models.Professional;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Quotes
{
	public class QuoteProAndEmployee : QuoteAndPro
	{
		[JsonProperty(PropertyName = "employee")]
		public AdminEmployeeData Employee { get; set; }
	}
}
