/*
 * Module-level view model. It passes the region manager, the module's region constant, the name of
 * the ficha view and a new ResolucaoBase to ModuloBase, and adds nothing else.
 */
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.SubstituicoesMateriaPrima.Views;

namespace Otus.Modulo.SubstituicoesMateriaPrima.ViewModels
{
    public class SubstituicoesMateriaPrimaViewModel : ModuloBase
    {
        public SubstituicoesMateriaPrimaViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloSubstituicaoMateriaPrimaRegion, nameof(SubstituicaoMateriaPrimaFichaView), new ResolucaoBase())
        {
        }
    }
}
