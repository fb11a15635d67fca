namespace MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation
{
    /// <summary>
    /// The age of a child of a reservation as the Hunit channel manager returns it.
    /// </summary>
    public class AgeChildren
    {
        public int AgeChild { get; set; }
    }
}
