/*
 * Holds one bulk-pricing tier: a quantity range and its unit price.
 */
namespace MelriRa.Application.Main.Dto.Shopees
{
    public class WholesaleDto
    {
        public int min_count { get; set; }
        public int max_count { get; set; }
        public decimal unit_price { get; set; }
    }
}
