/*
 * Carries payment and receipt search criteria: a date range with its date type, a status,
 * reference texts for person, company and account, a consolidation flag and an ordering.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaPagamentoRecebimentoDto: InformacaoBaseDto
    {
        #region Propriedades
        /// <summary>
        /// Here the date type is a code-description pair, whereas other search DTOs use a plain
        /// int.
        /// </summary>
        public CodigoDescricaoDto TipoData { get; set; } = new CodigoDescricaoDto();
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts as a SituacaoDtoNull instance, so no status is set by default and the property is
        /// never null.
        /// </summary>
        public SituacaoDto Situacao { get; set; } = new SituacaoDtoNull();
        public string PessoaReferencia { get; set; } = string.Empty;
        public string EmpresaReferencia { get; set; } = string.Empty;
        public string ContaReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool Consolidado { get; set; }
        public OrdenacaoDto Ordenacao { get; set; } = new OrdenacaoDtoNull();
        #endregion
    }
}
