/*
 * Form entity for a commission DTO that, when constructed, adds a single projected tab: a
 * ComissaoAbaViewModel around a new ComissaoViewModel.
 */
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Comissoes.ViewModels
{
    public class ComissaoFormulario : FormularioEntity<ComissaoDto>
    {
        public ComissaoFormulario(ComissaoDto dto, IWService service)
            : base(dto)
        {
            AdicionarAbas(service);
        }

        private void AdicionarAbas(IWService service)
        {
            // The tab's view model is built from the base class's Dto and the same service.
            AdicionarProjetarAbas(new ComissaoAbaViewModel(new ComissaoViewModel(Dto, service)));
        }
    }
}
