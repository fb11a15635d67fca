/*
 * Configures ModuloBase with the region manager, the ModuloAlteracaoRapidaRegion region, the name
 * of AlteracaoRapidaFichaView as its view and a new ResolucaoBase.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AlteracoesRapidas.Views;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public class AlteracoesRapidasViewModel : ModuloBase
    {
        #region Constructors

        public AlteracoesRapidasViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloAlteracaoRapidaRegion, typeof(AlteracaoRapidaFichaView).Name, new ResolucaoBase())
        {
        }

        #endregion
    }
}
