/*
 * Builds the form for one unit of measure: the base keeps the DTO, and the constructor wraps it in
 * a view model that is shown on a single main tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida
{
    public class UnidadeMedidaFormulario : FormularioEntity<UnidadeMedidaDto>
    {
        public UnidadeMedidaFormulario(UnidadeMedidaDto dto)
            : base(dto)
        {
            var viewModel = new UnidadeMedidaViewModel(Dto);
            AdicionarProjetarAbas(new UnidadeMedidaAbaViewModel(viewModel));
        }
    }
}
