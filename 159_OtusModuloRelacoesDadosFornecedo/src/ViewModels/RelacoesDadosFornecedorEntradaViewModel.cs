/*
 * Module entry view model that passes the region manager, this module's region constant and the
 * list view's registered name to its base.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Modulo.RelacoesDadosFornecedorEntrada.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;

namespace Otus.Modulo.RelacoesDadosFornecedorEntrada.ViewModels
{
    public class RelacoesDadosFornecedorEntradaViewModel : ModuloBase
    {
        public RelacoesDadosFornecedorEntradaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacoesDadosFornecedorEntrada, typeof(RelacaoDadosFornecedorEntradaListaView).Name, new ResolucaoBase())
        {
        }
    }
}
