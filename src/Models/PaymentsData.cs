/*
 * JSON model of the POS payments response. On top of PosResponseBase it adds the applicable
 * campaign infos, a cheque footer kept as object, the loyalty results and the guest's user data.
 */
using System.Collections.ObjectModel;

using Clients.IikoCard.Pos.Base;

using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Models
{
    public class PaymentsData : PosResponseBase
    {
        [JsonProperty("applicableMarketingCampaignInfos")]
        public ReadOnlyCollection<ApplicableMarketingCampaignInfo> Infos { get; set; }

        [JsonProperty("chequeFooter")]
        public object ChequeFooter { get; set; }

        [JsonProperty("loyatyResult")]
        public LoyatyResult Loyaty { get; set; }

        [JsonProperty("userData")]
        public UserData User { get; set; }
    }
}
