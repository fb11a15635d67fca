/*
 * Collects market items into one ingestion batch for a merchant. Items are added with Add, which
 * together with IEnumerable also allows collection-initializer syntax, and the batch can be
 * enumerated over them. ObterCorpo hands back the list itself, so the items form the body, while
 * merchantId is kept out of the JSON and only fills the path.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// A batch of market items to create for a merchant; the body is the list of items.
    /// </summary>
    public class CreateItemApi : RequisicaoIfood, IEnumerable<CreateItemApiItem>
    {
        /// <summary>
        /// Keeps duplicates and insertion order, and nothing here limits how many items it holds.
        /// </summary>
        private readonly List<CreateItemApiItem> _itens = new List<CreateItemApiItem>();

        public static CreateItemApi Criar()
        {
            return new CreateItemApi();
        }

        [JsonIgnore]
        public override string Endpoint => $"item/{GetVersao()}/ingestion/{merchantId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        public CreateItemApi ParaMerchant(string valor)
        {
            merchantId = valor;
            return this;
        }

        public CreateItemApi ComMerchantId(string valor)
        {
            return ParaMerchant(valor);
        }

        public void Add(CreateItemApiItem item)
        {
            _itens.Add(item);
        }

        /// <summary>
        /// Returns the live list, not a copy, so items added after this call are still part of the
        /// body.
        /// </summary>
        public override object ObterCorpo()
        {
            return _itens;
        }

        public IEnumerator<CreateItemApiItem> GetEnumerator()
        {
            return _itens.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
