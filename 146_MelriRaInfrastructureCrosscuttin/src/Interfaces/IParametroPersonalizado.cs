namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    /// <summary>
    /// A value of its own kind that a selection hands to the screen it opens.
    /// </summary>
    public interface IParametroPersonalizado
    {
    }
}
