/*
 * Carries the reply to a lot submission: status, reason, receipt time and number, average response
 * time, environment and a message. Every property is get-only, so the values are fixed at
 * construction.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class LoteRetornoFacade : ILoteRetornoFacade
    {
        /// <summary>
        /// The trailing parameters arrive in the order numeroRecibo, tempoMedioResposta,
        /// tipoAmbiente, unlike the order of the properties. tempoMedioResposta and tipoAmbiente
        /// are both int, so a call that swaps them still compiles and silently stores each value in
        /// the wrong property.
        /// </summary>
        public LoteRetornoFacade(int codigoStatus, string motivo, DateTime dataHoraRecibo, long numeroRecibo,
                                 int tempoMedioResposta, int tipoAmbiente, string mensagemSefaz)
        {
            CodigoStatus = codigoStatus;
            Motivo = motivo;
            DataHoraRecibo = dataHoraRecibo;
            NumeroRecibo = numeroRecibo;
            TempoMedioResposta = tempoMedioResposta;
            TipoAmbiente = tipoAmbiente;
            MensagemSefaz = mensagemSefaz;
        }

        public int CodigoStatus { get; }

        public string Motivo { get; }

        public DateTime DataHoraRecibo { get; }

        public int TipoAmbiente { get; }

        public long NumeroRecibo { get; }

        public int TempoMedioResposta { get; }

        public string MensagemSefaz { get; }
    }
}
