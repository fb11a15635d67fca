namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Download request of an NF-e by key.
    /// </summary>
    public interface IDownloadNfeFacade
    {
        string CnpjEmissor { get; }
        string ChaveAcesso { get; }
    }
}
