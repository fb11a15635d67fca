/*
 * Builds the request that removes one interruption of a merchant. Both ids are JsonIgnore, so the
 * whole request lives in the path and no field of this class is serialized.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Interruptions
{
    /// <summary>
    /// Removes one interruption of a merchant.
    /// </summary>
    public class DeleteInterruptions : RequisicaoIfood
    {
        public static DeleteInterruptions Criar()
        {
            return new DeleteInterruptions();
        }

        /// <summary>
        /// Needs both ids before it is read, because a missing one leaves an empty segment in the
        /// path.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"merchant/{GetVersao()}/merchants/{merchantId}/interruptions/{interruptionId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string interruptionId { get; set; }

        public DeleteInterruptions ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteInterruptions ComInterruptionId(string valor)
        {
            interruptionId = valor;
            return this;
        }
    }
}
