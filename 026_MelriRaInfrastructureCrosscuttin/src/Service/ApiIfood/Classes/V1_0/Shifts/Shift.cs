namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts
{
    /// <summary>
    /// A time of the week an item or option is offered: start and end time and the weekdays.
    /// </summary>
    public class Shift
    {
        public string startTime { get; set; }

        public string endTime { get; set; }

        public bool monday { get; set; }

        public bool tuesday { get; set; }

        public bool wednesday { get; set; }

        public bool thursday { get; set; }

        public bool friday { get; set; }

        public bool saturday { get; set; }

        public bool sunday { get; set; }
    }
}
