namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Request data for cancelling an electronic document.
    /// </summary>
    public interface ICancelaDocumentoFacade
    {
        string IdLoteCancelamento { get; }
        string ChaveAcesso { get; }
        string NumeroProtocolo { get; }
        string Justificativa { get; }
    }
}
