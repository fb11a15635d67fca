using System;

namespace MelriRa.Infrastructure.Crosscutting.Model.Hospedagens
{
    /// <summary>
    /// Check-in and check-out times of a stay, as entered together.
    /// </summary>
    public class HorariosCheckInCheckOut
    {
        public HorariosCheckInCheckOut(DateTime checkIn, DateTime checkOut)
        {
            CheckIn = checkIn;
            CheckOut = checkOut;
        }

        public DateTime CheckIn { get; }

        public DateTime CheckOut { get; }
    }
}
