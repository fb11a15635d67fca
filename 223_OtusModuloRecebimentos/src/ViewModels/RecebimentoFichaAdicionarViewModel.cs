/*
 * Prepares navigation parameters before the add form opens. A RecebimentoDto passed under
 * "RecebimentoDtoFarmacia" is wrapped in a new RecebimentoViewModel, and that key is removed
 * before the base handler runs. The only case that goes to the base unchanged is a view model
 * supplied without that DTO.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoFichaAdicionarViewModel :
        FichaBaseAdicionar<RecebimentoDto, RecebimentoViewModel, IRecebimentoModuleService>
    {
        public RecebimentoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var recebimentoDto = navigationParameters["RecebimentoDtoFarmacia"] as RecebimentoDto;
            var recebimentoViewModel =
                navigationParameters[typeof(RecebimentoViewModel).Name] as RecebimentoViewModel;
            // A caller that sent a view model and no DTO needs no conversion.
            if (recebimentoDto.IsNull() && recebimentoViewModel.IsNotNull())
            {
                base.OnParametroInformado(sender, navigationParameters);
                return;
            }

            // The wrapped DTO is stored under the view model's type name, the same key read just
            // above.
            navigationParameters.Add(typeof(RecebimentoViewModel).Name,
                new RecebimentoViewModel(recebimentoDto));

            // A fresh parameter set is built so the base receives every entry except the DTO key.
            var novoNavigation = new NavigationParameters();
            foreach (var kvp in navigationParameters.Where(x => !x.Key.Equals("RecebimentoDtoFarmacia")))
            {
                novoNavigation.Add(kvp.Key, kvp.Value);
            }

            base.OnParametroInformado(sender, novoNavigation);
        }
    }
}
