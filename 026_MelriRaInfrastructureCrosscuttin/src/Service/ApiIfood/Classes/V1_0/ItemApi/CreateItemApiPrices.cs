using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The price of a market item (value, also read as price) and its promotional price, if any.
    /// </summary>
    public class CreateItemApiPrices
    {
        public static CreateItemApiPrices Criar()
        {
            return new CreateItemApiPrices();
        }

        public decimal value { get; set; }

        [JsonIgnore]
        public decimal price { get => value; set => value = value; }

        public decimal? promotionPrice { get; set; }

        public CreateItemApiPrices ComPrice(decimal valor)
        {
            value = valor;
            return this;
        }

        public CreateItemApiPrices ComPromotionPrice(decimal? valor)
        {
            promotionPrice = valor;
            return this;
        }

        public CreateItemApiPrices()
        {
        }
        public CreateItemApiPrices(decimal valor)
        {
            value = valor;
        }
    }
}
