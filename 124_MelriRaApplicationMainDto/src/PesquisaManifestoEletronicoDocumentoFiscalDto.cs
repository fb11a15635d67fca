/*
 * Carries search criteria as a status code-description pair plus free text. Both are initialised
 * so that they are never null on a new instance.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaManifestoEletronicoDocumentoFiscalDto : InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto Situacao { get; set; } = new CodigoDescricaoDto();
        public string Informacao { get; set; } = string.Empty;
        #endregion
    }
}
