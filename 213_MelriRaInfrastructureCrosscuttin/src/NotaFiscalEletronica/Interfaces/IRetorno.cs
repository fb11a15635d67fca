namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Interfaces
{
    /// <summary>
    /// The reply that a web-service call of IServicoNfe leaves after it runs.
    /// </summary>
    public interface IRetorno
    {
    }
}
