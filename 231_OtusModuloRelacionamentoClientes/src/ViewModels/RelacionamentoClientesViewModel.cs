/*
 * Sets up the client-relationship module by handing the region manager, the module's region
 * constant, its starting view name and a ResolucaoTotalTrabalho to ModuloBase.
 */
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class RelacionamentoClientesViewModel : ModuloBase
    {
        public RelacionamentoClientesViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacionamentoClientesRegion, "RelacionamentoClienteFichaView", new ResolucaoTotalTrabalho())
        {

        }
    }
}
