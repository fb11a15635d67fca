/*
 * Builds a module view model that passes the region manager, the module's region key, the list
 * view's type name and a new ResolucaoBase to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesIs.Views;
using Prism.Regions;

namespace Otus.Modulo.TributacoesIs.ViewModels
{
    public class TributacoesIsViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(...).Name gives only the short class name without its namespace, so renaming
        /// TributacaoIsListaView changes the name passed here.
        /// </summary>
        public TributacoesIsViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloTributacoesIs, typeof(TributacaoIsListaView).Name, new ResolucaoBase())
        {

        }
    }
}
