/*
 * A percentual view model that only adds a required-field rule to Informacao. The getter returns
 * the base value unchanged, so only validation differs from the base class.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class NaoContribuinteReformaTributariaViewModel : PercentualReformaTributariaViewModel
    {
        public NaoContribuinteReformaTributariaViewModel(PercentualReformaTributariaDto percentualDto) : base(percentualDto)
        {

        }

        /// <summary>
        /// With AllowEmptyStrings false, a null, empty or whitespace-only value fails validation.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Não contribuinte' é obrigatório.")]
        public override string Informacao
        {
            get { return base.Informacao; }
        }
    }
}
