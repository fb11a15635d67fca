/*
 * Module view model that links the business-management module to its Prism region, passing the
 * base class the region manager, the region key, the principal view's type name and a
 * ResolucaoTotalTrabalho instance.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels
{
	using MelriRa.Infrastructure.Crosscutting.Constant;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using Otus.Infraestrutura.ViewModels;
    using Prism.Regions;
	using Otus.Modulo.GestaoEmpresarial.Views;

	public class GestaoEmpresarialViewModel : ModuloBase
    {
        public GestaoEmpresarialViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloGestaoEmpresarialRegion, typeof (GestaoEmpresarialPrincipalView).Name, new ResolucaoTotalTrabalho())
        {
        }
    }
}
