/*
 * Wraps a MesclarPagamentosDto in a form with one auxiliary tab, titled "Pagamentos" and captioned
 * "Mesclar pagamentos", whose content is a MesclarPagamentosViewModel over the form's Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.MesclarPagamentos
{
    public class MesclarPagamentosFormulario : FormularioEntity<MesclarPagamentosDto>
    {
        public MesclarPagamentosFormulario(MesclarPagamentosDto dto) : base(dto)
        {
            // The inner view model gets the base class's Dto property rather than the dto
            // parameter, so it shares whatever instance the base stores.
            AdicionarProjetarAbas(
                new MesclarPagamentosAbaViewModel(new MesclarPagamentosViewModel(Dto))
            );
        }
    }

    public class MesclarPagamentosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public MesclarPagamentosAbaViewModel(IViewModelDtoBase viewModel) : base("Pagamentos", "Mesclar pagamentos", viewModel)
        {
        }
    }
}
