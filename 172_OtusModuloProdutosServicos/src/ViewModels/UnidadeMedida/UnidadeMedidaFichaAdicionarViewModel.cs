/*
 * Supplies the add form for units of measure by closing the generic confirmation-based add class
 * over the unit DTO, its view model and the unit module service contract, so that base class holds
 * all the behaviour.
 */
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Application.Main.Page;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;


namespace Otus.Modulo.ProdutosServicos.ViewModels.UnidadeMedida
{
    public class UnidadeMedidaFichaAdicionarViewModel : FichaAdicionarComConfirmacao<UnidadeMedidaDto, UnidadeMedidaViewModel, IUnidadeMedidaModuleService>
    {
        public UnidadeMedidaFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
