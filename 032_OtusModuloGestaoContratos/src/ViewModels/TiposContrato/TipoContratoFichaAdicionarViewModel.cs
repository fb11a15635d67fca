/*
 * Add screen view model that binds the generic FichaAdicionarComConfirmacao base to
 * TipoContratoDto, TipoContratoViewModel and ITipoContratoModuleService; its only work is
 * forwarding the IWService to that base.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GestaoContratos.ViewModels.TiposContrato
{
    public class TipoContratoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<TipoContratoDto, TipoContratoViewModel, ITipoContratoModuleService>
    {
        public TipoContratoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
