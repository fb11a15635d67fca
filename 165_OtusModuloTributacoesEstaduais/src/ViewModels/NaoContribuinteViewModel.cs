/*
 * Percentage view model for non-taxpayer operations. It overrides Informacao only to attach a
 * required-field validation rule with its own message.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class NaoContribuinteViewModel : PercentualViewModel
    {
        public NaoContribuinteViewModel(RegimeTributarioDto regimeTributarioDto, PercentualDto percentualDto) : base(regimeTributarioDto, percentualDto)
        {
        }

        /// <summary>
        /// An empty string counts as missing, so the summary must have text to pass validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Não contribuinte' é obrigatório.")]
        public override string Informacao
        {
            get { return base.Informacao; }
        }
    }
}
