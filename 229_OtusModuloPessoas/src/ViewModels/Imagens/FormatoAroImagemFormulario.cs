/*
 * Form for viewing a FormatoAro image. It takes the DTO from the given FormatosAroImagemViewModel,
 * wraps it in an ImagemViewModel and adds that, inside an InformacaoAbaViewModel, as a tab.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.Imagens
{
    public class FormatoAroImagemFormulario : Formulario
    
    {
        public FormatoAroImagemFormulario(FormatosAroImagemViewModel viewModel, IWService service)
        {
            AdicionarAbas(viewModel);
        }
        
        private void AdicionarAbas(FormatosAroImagemViewModel viewModel)
        {
            AdicionarProjetarAbas(new InformacaoAbaViewModel(new ImagemViewModel(viewModel.FormatoAroDto)));
        }
    }
}
