/*
 * Copies a market order into a new plain Order, property by property, so code that reads Order
 * needs no special case for the market form. The values are assigned as they are, so wherever they
 * are reference types the new order and the bag share the same nested objects.
 */
namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders
{
    /// <summary>
    /// Turns a market order (virtual bag) into an order.
    /// </summary>
    public static class VirtualBagMapper
    {
        public static Order ToOrder(VirtualBag virtualBag)
        {
            // A null bag gives a null order rather than an exception, so callers must check the
            // result.
            if (virtualBag == null)
                return null;

            // A new Order is built rather than the bag being returned as its base type, so the
            // result's runtime type is Order. Any Order property not listed here keeps its default
            // value.
            return new Order
            {
                id = virtualBag.id,
                displayId = virtualBag.displayId,
                orderType = virtualBag.orderType,
                orderTiming = virtualBag.orderTiming,
                salesChannel = virtualBag.salesChannel,
                createdAt = virtualBag.createdAt,
                preparationStartDateTime = virtualBag.preparationStartDateTime,
                extraInfo = virtualBag.extraInfo,
                merchant = virtualBag.merchant,
                customer = virtualBag.customer,
                items = virtualBag.items,
                benefits = virtualBag.benefits,
                additionalFees = virtualBag.additionalFees,
                total = virtualBag.total,
                payments = virtualBag.payments,
                delivery = virtualBag.delivery,
                schedule = virtualBag.schedule,
                indoor = virtualBag.indoor,
                takeout = virtualBag.takeout
            };
        }
    }
}
