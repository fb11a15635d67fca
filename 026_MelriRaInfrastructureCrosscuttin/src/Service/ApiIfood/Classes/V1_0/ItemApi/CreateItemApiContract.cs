namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// How a market item is sold by contract: type, code, quantity and the outside classification.
    /// </summary>
    public class CreateItemApiContract
    {
        public string type { get; set; }

        public string code { get; set; }

        public decimal quantity { get; set; }

        public CreateItemApiItemExternal itemExternal { get; set; }
    }
}
