namespace MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation
{
    /// <summary>
    /// The daily rates of a reserved room as the Hunit channel manager returns them.
    /// </summary>
    public class DailyRates
    {
    }
}
