/*
 * Builds the request that detaches one option from an option group of a merchant. All three ids
 * are JsonIgnore, so nothing from this class is serialized, and the ids, set by the chained Com
 * methods, live only in the path.
 */
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups
{
    /// <summary>
    /// Removes an option from an option group.
    /// </summary>
    public class DeleteAssociationOptionGroup : RequisicaoIfood
    {
        public static DeleteAssociationOptionGroup Criar()
        {
            return new DeleteAssociationOptionGroup();
        }

        /// <summary>
        /// Each id fills one segment in this order, and a null one leaves an empty segment, such as
        /// optionGroups//options/.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"catalog/{GetVersao()}/merchants/{merchantId}/optionGroups/{optionGroupId}/options/{optionId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public string optionGroupId { get; set; }

        [JsonIgnore]
        public string optionId { get; set; }

        public DeleteAssociationOptionGroup ComMerchantId(string valor)
        {
            merchantId = valor;
            return this;
        }

        public DeleteAssociationOptionGroup ComOptionGroupId(string valor)
        {
            optionGroupId = valor;
            return this;
        }

        public DeleteAssociationOptionGroup ComOptionId(string valor)
        {
            optionId = valor;
            return this;
        }
    }
}
