/*
 * Shell view model for the cost-center module: it passes the region manager, the module's region
 * name, the list view's type name and a new ResolucaoBase to the module base.
 */
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Aggregates;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using Otus.Modulo.CentrosCusto.Views;

namespace Otus.Modulo.CentrosCusto.ViewModels
{
    public class CentrosCustoViewModel : ModuloBase
    {
        public CentrosCustoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloCentrosCustoRegion, typeof(CentroCustoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
