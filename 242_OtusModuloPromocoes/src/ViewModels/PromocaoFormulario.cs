/*
 * Form for one promotion, built from its DTO. The constructor builds two tabs: the main data, and
 * the item list from Dto.Itens. The service arrives later through SetarServico and is passed to
 * the item view model, kept in a field for that reason.
 */
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoFormulario : FormularioEntity<PromocaoDto>
    {
        private readonly PromocaoItensViewModel _promocaoItensViewModel;
        public PromocaoFormulario(PromocaoDto dto)
            : base(dto)
        {
            _promocaoItensViewModel = new PromocaoItensViewModel(Dto.Itens);
            AdicionarProjetarAbas(new PromocaoAbaViewModel(new PromocaoViewModel(Dto)), new PromocaoItensAbaViewModel(_promocaoItensViewModel));
        }

        public void SetarServico(IWService service)
        {
            _promocaoItensViewModel.SetarServico(service);
        }
    }
}
