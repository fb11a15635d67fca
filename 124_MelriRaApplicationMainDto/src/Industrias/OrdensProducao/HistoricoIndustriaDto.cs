/*
 * Holds one history entry for an industry record: a movement situation, user name, note,
 * production order reference and two timestamps, with each reference-typed property initialised so
 * that none starts out null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Nullable.Attributes;
using System;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class HistoricoIndustriaDto
    {
        [DefaultValue]
        public SituacaoMovimentacaoDto Situacao { get; set; } = new SituacaoMovimentacaoDto();
        [DefaultValue]
        public string NomeUsuario { get; set; } = string.Empty;
        [DefaultValue]
        public string Observacao { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for a timestamp not yet filled in. Unlike the string and
        /// situation members, these two carry no DefaultValue attribute.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        public DateTime DataHoraInicio { get; set; } = DateTime.MinValue;
        [DefaultValue]
        public string OrdemProducaoReferencia { get; set; } = string.Empty;

    }
}
