namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The stock of an item and, for a promotion, the quantity sold at the promotional price.
    /// </summary>
    public class CreateItemApiStock
    {
        public decimal quantity { get; set; }

        public decimal? promotionQuantity { get; set; }

        public CreateItemApiStock WithQuantity(decimal valor)
        {
            quantity = valor;
            return this;
        }
    }
}
