/*
 * A user's subscription state: the current plan and when its billing ends, plus any pending plan
 * and whether that can still be cancelled.
 */
using System;
using LanlaRia.Core.Utils;
using Newtonsoft.Json;

namespace LanlaRia.Core.Models.Payment
{
    public class SubscriptionInfoData
    {
        [JsonProperty("currentPlan")]
        public string CurrentPlan { get; set; }

        [JsonProperty("canCancelPendingPlan")]
        public bool CanCancelPendingPlan { get; set; }

        /// <summary>
        /// Nullable, so a missing end date stays null.
        /// </summary>
        [JsonProperty("currentPlanBillingEndDate")]
        [Newtonsoft.Json.JsonConverter(typeof(ElsaRiaDateTimeConverter))]
        public DateTime? CurrentPlanBillingEndDate { get; set; }

        [JsonProperty("pendingPlan")]
        public string PendingPlan { get; set; }
    }
}
