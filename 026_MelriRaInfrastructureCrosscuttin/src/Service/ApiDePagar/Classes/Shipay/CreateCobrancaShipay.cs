/*
 * Builds the body of a new wallet charge. Criar starts an empty request, and each chained Com…
 * setter assigns one field and returns the same object. The serializer then sends every public
 * property as the body except Endpoint, which is a fixed path.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// A wallet (Pix) charge to create: the reference, total, wallet, origin, customer and items.
    /// </summary>
    public class CreateCobrancaShipay : IApiDePagar
    {
        public static CreateCobrancaShipay Criar()
        {
            return new CreateCobrancaShipay();
        }

        public string order_ref { get; set; }

        public decimal total { get; set; }

        public string wallet { get; set; }

        public string origem { get; set; }

        public BuyerCobrancaShipay buyer { get; set; }

        /// <summary>
        /// ComItems keeps the caller's list object itself, so items added to that list later still
        /// show up in the request.
        /// </summary>
        public List<ItemCobrancaShipay> items { get; set; }

        public CreateCobrancaShipay ComOrderRef(string valor)
        {
            order_ref = valor;
            return this;
        }

        public CreateCobrancaShipay ComTotal(decimal valor)
        {
            total = valor;
            return this;
        }

        public CreateCobrancaShipay ComWallet(string valor)
        {
            wallet = valor;
            return this;
        }

        public CreateCobrancaShipay ComOrigem(string valor)
        {
            origem = valor;
            return this;
        }

        public CreateCobrancaShipay ComBuyer(BuyerCobrancaShipay valor)
        {
            buyer = valor;
            return this;
        }

        public CreateCobrancaShipay ComItems(List<ItemCobrancaShipay> valor)
        {
            items = valor;
            return this;
        }

        /// <summary>
        /// JsonIgnore keeps the path out of the serialized body, so only the charge data is sent.
        /// </summary>
        [JsonIgnore]
        public string Endpoint => "v2/transacoes/shipay/cobrancas";
    }
}
