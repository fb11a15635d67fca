/*
 * Location module entry point; it hands ModuloBase the Prism region manager, the location region
 * name, the list view's type name and a new ResolucaoBase.
 */
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.Views.Localizacoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Localizacoes
{
    public class LocalizacoesViewModel : ModuloBase
    {
        #region "Construtores"

        public LocalizacoesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloLocalizacaoRegion, typeof(LocalizacaoListaView).Name, new ResolucaoBase())
        {
        }

        #endregion
    }
}
