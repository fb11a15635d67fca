namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    /// <summary>
    /// Tags StateView for a screen opened over another one in its region.
    /// </summary>
    public class Navegacao
    {
    }
}
