namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    /// <summary>
    /// Tags StateView for a screen that is alone in its region.
    /// </summary>
    public class Normal
    {
    }
}
