using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The stock of a market item (also read as stockQuantity).
    /// </summary>
    public class CreateItemApiInventory
    {
        public static CreateItemApiInventory Criar()
        {
            return new CreateItemApiInventory();
        }

        public int stock { get; set; }

        [JsonIgnore]
        public int stockQuantity { get => stock; set => stock = value; }

        public CreateItemApiInventory ComStock(int valor)
        {
            stock = valor;
            return this;
        }
    }
}
