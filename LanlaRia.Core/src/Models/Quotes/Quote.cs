/*
 * A quote from a professional for a task, with status, send and request times, description,
 * available times, a chosen time, cost estimate and viewed flag; dates go through
 * ElsaRiaDateTimeConverter.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Models.Quotes
{
	public class Quote
	{
        [JsonProperty(PropertyName = "quoteId")]
        public string QuoteId { get; set; }

        [JsonProperty(PropertyName = "taskId")]
		public string TaskId { get; set; }

		[JsonProperty(PropertyName = "proId")]
		public string ProId { get; set; }

		[JsonProperty(PropertyName = "status")]
		public string Status { get; set; }

        [JsonProperty(PropertyName = "quoteSend"), JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? QuoteSend { get; set; }

        [JsonProperty(PropertyName = "quoteRequested"), JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? QuoteRequested { get; set; }

		[JsonProperty(PropertyName = "description")]
		public string Description { get; set; }

		/// <summary>
		/// Read from timesAvailable into the same backing store as TimesAvailable, so either key
		/// fills the property; if both appear, the one read last wins.
		/// </summary>
		[JsonProperty(PropertyName = "timesAvailable"), JsonConverter(typeof(ElsaRiaDateTimeListConverter))]
		private List<DateTime?> _timesAvailable;
		[JsonProperty(PropertyName = "availableTimes"), JsonConverter(typeof(ElsaRiaDateTimeListConverter))]
		public List<DateTime?> TimesAvailable
		{
			get { return _timesAvailable; }
			set { _timesAvailable = value; }
		}
		/// <summary>
		/// Newtonsoft calls ShouldSerialize plus the member name, so returning false keeps
		/// timesAvailable out of output and only availableTimes is written.
		/// </summary>
		public bool ShouldSerialize_timesAvailable()
		{
			return false;
		}

        [JsonProperty(PropertyName = "selectedTime"), JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? SelectedTime { get; set; }

        [JsonProperty(PropertyName = "estimatedCost")]
        public string EstimatedCost { get; set; }

        [JsonProperty(PropertyName = "viewed")]
        public bool Viewed { get; set; }

	}
}
