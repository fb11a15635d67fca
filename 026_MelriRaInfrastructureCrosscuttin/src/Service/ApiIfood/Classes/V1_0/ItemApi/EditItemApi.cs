using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// A batch of changes to a merchant's market items; the body is the list of items. The batch
    /// also carries how the store wants new items treated (activate them, an amount to add to
    /// prices, whether to update availability, the category for extra items).
    /// </summary>
    public class EditItemApi : RequisicaoIfood, IEnumerable<CreateItemApiItem>
    {
        private readonly List<CreateItemApiItem> _itens = new List<CreateItemApiItem>();

        public static EditItemApi Atualizar()
        {
            return new EditItemApi();
        }

        [JsonIgnore]
        public override string Endpoint => $"item/{GetVersao()}/ingestion/{merchantId}";

        [JsonIgnore]
        public string merchantId { get; set; }

        [JsonIgnore]
        public bool ativarItencsNovos { get; set; }

        [JsonIgnore]
        public decimal valorAdicionar { get; set; }

        [JsonIgnore]
        public bool atualizarDisponibilidade { get; set; }

        [JsonIgnore]
        public CategoriaAdicionalEditarApi categoriaEdicao { get; set; }

        public EditItemApi ParaMerchant(string valor)
        {
            merchantId = valor;
            return this;
        }

        public EditItemApi ComMerchantId(string valor)
        {
            return ParaMerchant(valor);
        }

        public void Add(CreateItemApiItem item)
        {
            _itens.Add(item);
        }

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
