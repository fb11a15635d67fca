/*
 * Detail view model for a FormatoAro record's image. It is built on the generic other-information
 * base, with FormatoAroDto as the record, FormatosAroImagemViewModel as the main view model and
 * FormatoAroImagemFormulario as the form, and both injected services go straight to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.Imagens
{
    public class
        FormatosAroImagemFichaViewModel : OutrasInformacoesFichaBase<FormatoAroDto, FormatosAroImagemViewModel,
        FormatoAroImagemFormulario>
    {
        public FormatosAroImagemFichaViewModel(IWService service,
            IImpressaoRelatorioService impressaoRelatorioService)
            :base(service, impressaoRelatorioService)
        {
        }
    }
}
