namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories
{
    /// <summary>
    /// When a category is available: its time ranges.
    /// </summary>
    public class Availability
    {
        public RangeTimes[] timeRanges { get; set; }
    }
}
