/*
 * Carries payable and receivable search criteria as a status, free text, an ordering and a
 * due-date option. All of them start non-null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaPagarReceberDto : InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto Situacao { get; set; } = new CodigoDescricaoDto();
        public string Informacao { get; set; } = string.Empty;
        /// <summary>
        /// Unlike the movement and payment searches, this defaults to a plain OrdenacaoDto instead
        /// of OrdenacaoDtoNull.
        /// </summary>
        public OrdenacaoDto Ordenacao { get; set; } = new OrdenacaoDto();
        public CodigoDescricaoDto OpcaoVencimento { get; set; } = new CodigoDescricaoDto();
        #endregion
    }
}
