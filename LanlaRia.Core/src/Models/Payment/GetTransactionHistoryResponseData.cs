/*
 * Reply listing transactions; it names its key with Refit's AliasAs instead of JsonProperty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Refit;

namespace LanlaRia.Core.Models.Payment
{
    public class GetTransactionHistoryResponseData
    {
        [AliasAs("transactions")]
        public List<TransactionHistoryData> Transactions { get; set; }
    }
}
