/*
 * Reply reporting a single success flag, keyed through Refit's AliasAs.
 */
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Payment
{
    public class PaymentDetailResponseData
    {
        [AliasAs("result")]
        public bool Result {get; set;}
    }
}
