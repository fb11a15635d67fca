namespace MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation
{
    /// <summary>
    /// The guest of a reservation as the Hunit channel manager returns it.
    /// </summary>
    public class Guest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string DocumentType { get; set; }
        public string DocumentNumber { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Street { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
