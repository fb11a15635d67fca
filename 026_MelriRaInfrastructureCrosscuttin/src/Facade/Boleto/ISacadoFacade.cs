namespace MelriRa.Infrastructure.Crosscutting.Facade.Boleto
{
    /// <summary>
    /// The payer of a bank slip, built by its facade.
    /// </summary>
    public interface ISacadoFacade
    {
    }
}
