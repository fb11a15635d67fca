/*
 * Abstract base for forms editing one AgrupamentoQuartoDto: on navigation it resolves a view model
 * from the parameters, then CriarFormulario wraps that view model's DTO in an
 * AgrupamentoQuartoFormulario, while subclasses supply Persistir.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public abstract class AgrupamentoQuartoFichaViewModel: FichaBasePersistir<AgrupamentoQuartoDto, AgrupamentoQuartoViewModel>
    {
        private AgrupamentoQuartoViewModel _viewModel;

        protected abstract override Task<AgrupamentoQuartoDto> Persistir(IFormularioEntity formulario);

        protected AgrupamentoQuartoFichaViewModel(string titulo) : base(titulo)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A ready view model, keyed by its type name, takes priority; "as" gives null when the
            // entry is another type.
            _viewModel = navigationParameters[typeof(AgrupamentoQuartoViewModel).Name] as AgrupamentoQuartoViewModel;

            if (_viewModel == null)
            {
                // Fallback builds a view model around a bare DTO; dto is null if that entry is not
                // an AgrupamentoQuartoDto.
                var dto = navigationParameters["AgrupamentoQuartoDto"] as AgrupamentoQuartoDto;
                _viewModel = new AgrupamentoQuartoViewModel(dto);
            }

            // The base runs after _viewModel is set.
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // Throws if _viewModel was never set by OnParametroInformado.
            Formulario = new AgrupamentoQuartoFormulario(_viewModel.Dto, this);
        }
    }
}
