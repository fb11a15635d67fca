/*
 * Gives ModuloBase the region manager, the ModuloFeriadosRegion key, a new ResolucaoBase, and the
 * FeriadoListaView type name, which matches its registration in FeriadoModulo.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Feriados.Views;
using Prism.Regions;

namespace Otus.Modulo.Feriados.ViewModels
{
    public class FeriadosViewModel : ModuloBase
    {
        public FeriadosViewModel(IRegionManager regionManager)
            : base(regionManager,
                   Regioes.ModuloFeriadosRegion,
                   typeof (FeriadoListaView).Name,
                   new ResolucaoBase())
        {
        }
    }
}
