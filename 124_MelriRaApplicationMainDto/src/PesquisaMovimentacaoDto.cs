/*
 * Carries movement search criteria as four code-description selectors, free text, an ordering and
 * a seller flag. Every reference property starts non-null, so callers can read it without
 * checking.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaMovimentacaoDto : InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto Origem { get; set; } = new CodigoDescricaoDto();
        public CodigoDescricaoDto OpcaoPesquisa { get; set; } = new CodigoDescricaoDto();
        public CodigoDescricaoDto Situacao { get; set; } = new CodigoDescricaoDto();
        public CodigoDescricaoDto StatusDavOs { get; set; } = new CodigoDescricaoDto();
        public string Informacao { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an OrdenacaoDtoNull instance rather than null, so the default has no ordering
        /// set.
        /// </summary>
        public OrdenacaoDto Ordenacao { get; set; } = new OrdenacaoDtoNull();
        /// <summary>
        /// Defaults to false, so filtering by seller is off unless it is set.
        /// </summary>
        public bool FiltrarPorVendedor { get; set; }
        #endregion
    }
}
