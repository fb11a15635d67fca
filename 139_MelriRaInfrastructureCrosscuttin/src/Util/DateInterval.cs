/*
 * Internal time units from Second at 0 to Year at 7, numbered by declaration order.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Util
{
    internal enum DateInterval
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year,
    }
}
