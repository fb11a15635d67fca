/*
 * Read-only request for a recipient acknowledgement. It serves the NF-e send and both CT-e
 * disagreement sends, and carries the event type as the integer CodigoTipoEvento.
 */
namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos
{
    /// <summary>
    /// Recipient's acknowledgement event request.
    /// </summary>
    public interface IManifestacaoDestinatarioFacade
    {
        string IdLote { get; }
        string CpfCnpj { get; }
        string ChaveAcesso { get; }
        int CodigoTipoEvento { get; }
        string Justificativa { get; }
        string Protocolo { get; }
    }
}
