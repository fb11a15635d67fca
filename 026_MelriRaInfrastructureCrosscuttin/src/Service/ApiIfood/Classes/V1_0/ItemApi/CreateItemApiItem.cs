/*
 * Describes one market item for the ingestion batches CreateItemApi and EditItemApi. An item is
 * built either from a marketplace Product or by chaining Criar with Com and With methods, each of
 * which sets one property and returns the same object. Several builders and two JsonIgnore
 * aliases, price and catalog, point at the same backing values, so only prices and inventory
 * appear in the JSON. CalcularHash serializes the item with the shared ClienteApiJson settings and
 * hashes that text, giving a value that changes whenever any serialized property does.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// A market item to send to the item ingestion: its codes (barcode, external code, PLU), name
    /// and description, whether it is active, the price, stock, image, details and the sales
    /// channels. Several builder names set the same value (ComCodigoBarras and ComBarcode, ComAtivo,
    /// ComActive and ComStatus).
    /// </summary>
    public class CreateItemApiItem
    {
        /// <summary>
        /// Leaves every property at its default, so available is false until ComActive or one of
        /// its aliases sets it.
        /// </summary>
        public CreateItemApiItem()
        {
        }

        /// <summary>
        /// An item for a product already on the marketplace, with its image.
        /// </summary>
        public CreateItemApiItem(Product produto, CreateItemApiImage imagem)
        {
            // Copies only the product's codes, name and description, so prices, stock, details and
            // channels stay null and must be set afterwards. A null produto throws before anything
            // is set.
            externalCode = produto.externalCode;
            barcode = produto.ean;
            name = produto.name;
            description = produto.description;
            // Unlike the parameterless constructor, an item built from a product starts out
            // available.
            available = true;
            image = imagem;
        }

        public static CreateItemApiItem Criar()
        {
            return new CreateItemApiItem();
        }

        public string barcode { get; set; }

        public string externalCode { get; set; }

        public string productId { get; set; }

        public string plu { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        public string integrationCode { get; set; }

        public string pdvIntegrationCode { get; set; }

        public bool available { get; set; }

        [JsonProperty("prices")]
        public CreateItemApiPrices prices { get; set; }

        public CreateItemApiStock stock { get; set; }

        public CreateItemApiInventory inventory { get; set; }

        public CreateItemApiDetails details { get; set; }

        public CreateItemApiImage image { get; set; }

        public CreateItemApiContract contract { get; set; }

        public List<string> channels { get; set; }

        public Tag[] tags { get; set; }

        /// <summary>
        /// Alias of prices kept out of the JSON, so the price is serialized once, under prices, and
        /// counted once by CalcularHash.
        /// </summary>
        [JsonIgnore]
        public CreateItemApiPrices price { get => prices; set => prices = value; }

        /// <summary>
        /// Alias of inventory, likewise ignored by the serializer.
        /// </summary>
        [JsonIgnore]
        public CreateItemApiInventory catalog { get => inventory; set => inventory = value; }

        /// <summary>
        /// A fingerprint of what the item sends (SHA-256 of its JSON, in hexadecimal): an item whose
        /// fingerprint did not change since it was last sent need not be sent again.
        /// </summary>
        public string CalcularHash()
        {
            // The hash depends on the JSON text, so any change to ClienteApiJson.ConfiguracaoJson
            // or to the set of serialized properties changes the fingerprint of every item, even
            // when nothing the item carries has changed.
            var json = JsonConvert.SerializeObject(this, ClienteApiJson.ConfiguracaoJson);

            // SHA-256 gives 32 bytes, and BitConverter writes them as uppercase pairs joined by
            // dashes. Removing the dashes leaves 64 hexadecimal characters.
            using (var sha256 = SHA256.Create())
                return BitConverter.ToString(sha256.ComputeHash(Encoding.UTF8.GetBytes(json))).Replace("-", string.Empty);
        }

        public CreateItemApiItem ComBarcode(string valor)
        {
            barcode = valor;
            return this;
        }

        public CreateItemApiItem ComCodigoBarras(string valor)
        {
            return ComBarcode(valor);
        }

        public CreateItemApiItem ComExternalCode(string valor)
        {
            externalCode = valor;
            return this;
        }

        public CreateItemApiItem ComCodigoExterno(string valor)
        {
            return ComExternalCode(valor);
        }

        public CreateItemApiItem WithExternalCode(string valor)
        {
            return ComExternalCode(valor);
        }

        public CreateItemApiItem ComProductId(string valor)
        {
            productId = valor;
            return this;
        }

        public CreateItemApiItem ComPlu(string valor)
        {
            plu = valor;
            return this;
        }

        public CreateItemApiItem ComName(string valor)
        {
            name = valor;
            return this;
        }

        public CreateItemApiItem WithName(string valor)
        {
            return ComName(valor);
        }

        public CreateItemApiItem WithDescription(string valor)
        {
            description = valor;
            return this;
        }

        public CreateItemApiItem WithIntegrationCode(string valor)
        {
            integrationCode = valor;
            return this;
        }

        public CreateItemApiItem WithPdvIntegrationCode(string valor)
        {
            pdvIntegrationCode = valor;
            return this;
        }

        public CreateItemApiItem ComActive(bool valor)
        {
            available = valor;
            return this;
        }

        public CreateItemApiItem ComAtivo(bool valor)
        {
            return ComActive(valor);
        }

        public CreateItemApiItem ComStatus(bool valor)
        {
            return ComActive(valor);
        }

        public CreateItemApiItem WithAvailable(bool valor)
        {
            return ComActive(valor);
        }

        public CreateItemApiItem ComDetails(CreateItemApiDetails valor)
        {
            details = valor;
            return this;
        }

        public CreateItemApiItem ComPrices(CreateItemApiPrices valor)
        {
            prices = valor;
            return this;
        }

        public CreateItemApiItem WithPrice(CreateItemApiPrices valor)
        {
            return ComPrices(valor);
        }

        public CreateItemApiItem ComInventory(CreateItemApiInventory valor)
        {
            inventory = valor;
            return this;
        }

        public CreateItemApiItem WithStock(CreateItemApiStock valor)
        {
            stock = valor;
            return this;
        }

        public CreateItemApiItem WithImage(CreateItemApiImage valor)
        {
            image = valor;
            return this;
        }

        /// <summary>
        /// Adds a sales channel the item is offered on.
        /// </summary>
        public CreateItemApiItem ComChannel(string valor)
        {
            // The list is created on first use, so an item with no channels keeps channels null
            // rather than an empty list.
            if (channels == null)
                channels = new List<string>();

            // The comparison uses default ordinal string equality: adding "A" twice keeps one
            // entry, but "A" and "a" are both kept.
            if (!channels.Contains(valor))
                channels.Add(valor);

            return this;
        }

        public CreateItemApiItem WithChannel(string valor)
        {
            return ComChannel(valor);
        }
    }
}
