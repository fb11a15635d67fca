/*
 * Update-form view model that ties the price-cost DTO, its view model and the
 * ICalculoPrecoCustoModuleService contract to the generic update base. It passes the injected
 * IWService straight through, so all behaviour lives in that base.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CalculosPrecoCusto.ViewModels
{
    public class CalculoPrecoCustoFichaAtualizarViewModel : FichaBaseAtualizar<CalculoPrecoCustoDto, CalculoPrecoCustoViewModel, ICalculoPrecoCustoModuleService>
    {
        public CalculoPrecoCustoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
