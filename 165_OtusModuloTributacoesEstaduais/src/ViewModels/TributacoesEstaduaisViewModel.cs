/*
 * Module view-model that registers the state taxation module in its region, passing the list
 * view's type name and a default resolution to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.TributacoesEstaduais.Views;
using Prism.Regions;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class TributacoesEstaduaisViewModel : ModuloBase
    {
        public TributacoesEstaduaisViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloTributacoesEstaduais, typeof(TributacaoEstadualListaView).Name, new Otus.Infraestrutura.ViewModels.ResolucaoBase())
        {

        }
    }
}
