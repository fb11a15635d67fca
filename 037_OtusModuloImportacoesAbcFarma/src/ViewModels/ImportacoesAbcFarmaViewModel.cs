/*
 * Sets up the ABC Farma import module on ModuloBase, passing the Prism region manager, the
 * module's region and the type name of ImportacaoAbcFarmaFichaView.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ImportacoesAbcFarma.Views;
using Prism.Regions;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class ImportacoesAbcFarmaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.ModuloBase
    {
        public ImportacoesAbcFarmaViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloImportacoesAbcFarmaRegion, typeof(ImportacaoAbcFarmaFichaView).Name, new ResolucaoBase())
        {

        }
    }
}
