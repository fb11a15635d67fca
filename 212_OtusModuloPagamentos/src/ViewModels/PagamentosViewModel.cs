/*
 * Module view model whose only content is the ModuloBase setup below.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pagamentos.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentosViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(...).Name yields the bare class name, without namespace: the string
        /// PagamentoListaView.
        /// </summary>
        public PagamentosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPagamentosRegion, typeof(PagamentoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
