/*
 * Declares the boleto management module by passing the region manager, the module region, the main
 * view's type name and a ResolucaoTotalTrabalho instance to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoBoletos.Views;
using Prism.Regions;

namespace Otus.Modulo.GestaoBoletos.ViewModels
{
    public class GestaoBoletoViewModel : ModuloBase
    {
        public GestaoBoletoViewModel(IRegionManager regionManager)
            : base (regionManager, Regioes.ModuloGestaoBoletoRegion, 
                   typeof(GestaoBoletoPrincipalView).Name, new ResolucaoTotalTrabalho())
        { }
    }
}
