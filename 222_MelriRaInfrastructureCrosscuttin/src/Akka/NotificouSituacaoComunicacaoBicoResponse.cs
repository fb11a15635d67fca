/*
 * Immutable message about a change in communication state for one entry identified by
 * BicoNoSoftware and IdBico. It carries the SituacaoComunicacaoConcentrador value (Finalizada,
 * Perda or Retorno), its DateTime, the Encerrante reading and IdEmpresa. Every value is set in the
 * constructor and exposed through get-only properties.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class NotificouSituacaoComunicacaoBicoResponse
    {
        public NotificouSituacaoComunicacaoBicoResponse(SituacaoComunicacaoConcentrador situacao, DateTime dataHora,
            int bicoNoSoftware, decimal encerrante, string idEmpresa, string idBico)
        {
            Situacao = situacao;
            DataHora = dataHora;
            BicoNoSoftware = bicoNoSoftware;
            Encerrante = encerrante;
            IdEmpresa = idEmpresa;
            IdBico = idBico;
        }

        public SituacaoComunicacaoConcentrador Situacao { get; }

        public DateTime DataHora { get; }

        public int BicoNoSoftware { get; }

        public decimal Encerrante { get; }

        public string IdEmpresa { get; }

        public string IdBico { get; }
    }
}
