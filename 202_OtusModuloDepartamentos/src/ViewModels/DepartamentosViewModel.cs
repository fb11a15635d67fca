/*
 * Department module shell that passes the region manager, the department region and the list view
 * name to the module base, together with a new ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Departamentos.Views;
using Prism.Regions;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentosViewModel : ModuloBase
    {
        public DepartamentosViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloDepartamentoRegion, nameof(DepartamentoListaView), new ResolucaoBase())
        {
        }
    }
}
