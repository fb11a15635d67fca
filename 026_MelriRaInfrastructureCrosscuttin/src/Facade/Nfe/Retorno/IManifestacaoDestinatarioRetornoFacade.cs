/*
 * Read-only answer to each of the three acknowledgement sends. TipoEvento comes back as a string,
 * and EventoAutorizado is given alongside the raw CodigoStatus.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to a recipient's acknowledgement event.
    /// </summary>
    public interface IManifestacaoDestinatarioRetornoFacade
    {
        string TipoEvento { get; }
        int CodigoStatus { get; }
        string DescricaoMotivo { get; }
        DateTime DataHoraEvento { get; }
        string NumeroProtocolo { get; }
        bool EventoAutorizado { get; }
    }
}
