/*
 * Form over one DTO: it wraps the base's Dto in a FatorConversaoViewModel and adds a single tab
 * for it; FatorConversaoViewModel.CriarFormulario creates it.
 */
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoFormulario : FormularioEntity<FatorConversaoDto>
    {
        public FatorConversaoFormulario(FatorConversaoDto dto) : base(dto)
        {
            var viewModel = new FatorConversaoViewModel(Dto);
            AdicionarProjetarAbas(new FatorConversaoAbaViewModel(viewModel));
        }
    }
}
