/*
 * Read-only answer to an event such as cancellation, correction letter or ECONF. Besides the
 * status and protocol, it keeps the last XML sent and the last XML received as strings.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to an event (cancellation, correction, ECONF).
    /// </summary>
    public interface IRetornoEnvioEventoFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        DateTime DataHoraRecibo { get; }
        string ChaveAcesso { get; }
        string Protocolo { get; }
        int TipoAmbiente { get; }
        string UltimoArquivoXmlEnvio { get; }
        string UltimoArquivoXmlRetorno { get; }
    }
}
