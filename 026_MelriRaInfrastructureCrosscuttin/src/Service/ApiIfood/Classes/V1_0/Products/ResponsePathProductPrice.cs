using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// The answer to a price change: the products whose price changed.
    /// </summary>
    public class ResponsePathProductPrice
    {
        public List<string> productIds { get; set; }
    }
}
