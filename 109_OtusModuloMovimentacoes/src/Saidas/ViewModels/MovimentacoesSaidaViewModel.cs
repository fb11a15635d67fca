/*
 * Registers the saída movements module in its region with the list view as the starting view and a
 * freshly reset resolution, and maximizes instead of restoring when one particular sheet view is
 * current.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public class MovimentacoesSaidaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.ModuloBase
    {
        public MovimentacoesSaidaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMovimentacoesSaidaRegion, nameof(Views.MovimentacaoSaidaListaView),
                new ResolucaoBase())
        {
            Resolucao.Reset();
        }

        public override void Original()
        {
            // Matching is by substring of the current view's type name; base Original is not
            // called, so any other view gets no handling here.
            if (ViewAtual().GetType().Name.Contains("ApoioEstrategicoVendaFichaView"))
                HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
        }
    }
}
