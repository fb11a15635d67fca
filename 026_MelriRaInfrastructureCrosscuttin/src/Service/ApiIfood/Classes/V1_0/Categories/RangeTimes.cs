using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// A daily time range a category is available, on the given weekdays.
    /// </summary>
    public class RangeTimes
    {
        public List<string> dayOfWeek { get; set; }

        public string startTime { get; set; }

        public string endTime { get; set; }
    }
}
