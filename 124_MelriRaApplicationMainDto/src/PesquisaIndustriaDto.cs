/*
 * Carries search criteria as a status code-description pair plus free text. Both start non-null,
 * and they sit alongside the inherited base fields.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaIndustriaDto:InformacaoBaseDto
    {
        #region Propriedades
        public CodigoDescricaoDto Situacao { get; set; } = new CodigoDescricaoDto();
        public string Informacao { get; set; } = string.Empty;
        #endregion        
    }
}
