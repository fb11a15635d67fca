namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    /// <summary>
    /// A panel of the right-hand selector, which asks whether it may close.
    /// </summary>
    public interface IPainelSeletorDireito : IPainel
    {
        bool CanFecharMethod();
    }
}
