/*
 * Builds the tabs for a FormatoAro form by wrapping the DTO held by the base in a new
 * FormatoAroViewModel and adding that view model as the main tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.FormatosAro
{
    public class FormatoAroFormulario : FormularioEntity<FormatoAroDto>
    {
        public FormatoAroFormulario(FormatoAroDto dto)
            : base(dto)
        {
          
            var viewModel = new FormatoAroViewModel(Dto);
           
            AdicionarProjetarAbas(new FormatoAroAbaViewModel(viewModel));
        }
    }
}
