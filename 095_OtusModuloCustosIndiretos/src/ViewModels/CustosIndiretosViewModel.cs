/*
 * Sets up the indirect-costs module by giving ModuloBase its region constant, the name of
 * CustoIndiretoListaView and a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Modulo.CustosIndiretos.Views;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class CustosIndiretosViewModel : ModuloBase
    {
        public CustosIndiretosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloCustosIndiretosRegion, typeof(CustoIndiretoListaView).Name, new ResolucaoBase())
        {

        }
    }
}
