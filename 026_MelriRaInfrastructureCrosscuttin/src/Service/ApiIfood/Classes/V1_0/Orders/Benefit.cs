using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// A discount (voucher) on an order: its value, what it applies to (the cart, an item, a
    /// progressive discount on an item or the delivery fee) and who pays for it.
    /// </summary>
    public class Benefit
    {
        public decimal value { get; set; }

        /// <summary>CART, ITEM, PROGRESSIVE_DISCOUNT_ITEM or DELIVERY_FEE.</summary>
        public string target { get; set; }

        /// <summary>For an item target, the index of the item in the order.</summary>
        public string targetId { get; set; }

        public List<SponsorshipValue> sponsorshipValues { get; set; }

        public bool IsTargetCart => target == "CART";

        public bool IsTargetItem => target == "ITEM";

        public bool IsTargetProgressiveDiscountItem => target == "PROGRESSIVE_DISCOUNT_ITEM";

        public bool IsTargetDeliveryFee => target == "DELIVERY_FEE";
    }
}
