/*
 * Carries a person search as free text plus a registration-type enum value, which defaults to that
 * enum's zero value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaPessoaDto : InformacaoBaseDto
    {
        #region Propriedade
        public string Informacao { get; set; } = string.Empty;
        public TipoPessoaCadastro TipoPessoaCadastro { get; set; }
        #endregion
    }
}
