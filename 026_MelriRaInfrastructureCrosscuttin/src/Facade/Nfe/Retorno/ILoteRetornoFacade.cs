/*
 * Read-only answer to a batch submission. It holds the receipt number and the average response
 * time, but no per-document protocols.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno
{
    /// <summary>
    /// Answer to a batch submission.
    /// </summary>
    public interface ILoteRetornoFacade
    {
        int CodigoStatus { get; }
        string Motivo { get; }
        DateTime DataHoraRecibo { get; }
        int TipoAmbiente { get; }
        long NumeroRecibo { get; }
        int TempoMedioResposta { get; }
        string MensagemSefaz { get; }
    }
}
