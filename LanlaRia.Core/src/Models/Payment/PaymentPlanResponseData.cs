/*
 * Reply listing the available payment plans.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentPlanResponseData
    {
        [AliasAs("plans")]
        public List<PaymentPlanData> Plans { get; set; }
    }
}
