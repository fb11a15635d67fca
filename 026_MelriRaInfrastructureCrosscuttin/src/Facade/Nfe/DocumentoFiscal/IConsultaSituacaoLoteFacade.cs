namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Lot-status query: environment and the receipt number of the batch.
    /// </summary>
    public interface IConsultaSituacaoLoteFacade
    {
        int TipoAmbiente { get; }
        long NumeroReciboLote { get; }
    }
}
