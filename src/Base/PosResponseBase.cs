/*
 * Base response model mapping the server's fault code, front message and error message, with the
 * JSON keys spelled exactly as bound, including lowercase errorMessage.
 */
using Newtonsoft.Json;

namespace Clients.IikoCard.Pos.Base
{
    /// <summary>
    /// Базовая модель ответа от сервера
    /// </summary>
    public class PosResponseBase
    {
        [JsonProperty("FaultReason")] public int FaultReason { get; set; }

        [JsonProperty("FrontMessage")] public string FrontMessage { get; set; }

        [JsonProperty("errorMessage")] public string ErrorMessage { get; set; }
    }
}
