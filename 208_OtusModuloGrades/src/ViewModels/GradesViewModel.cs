/*
 * Shell view model for the grade module. It gives ModuloBase the region manager, the grade module
 * region, the list view's name and a new ResolucaoBase.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Constant;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Infraestrutura.ViewModels;
    using Prism.Regions;
    using Views;

    public class GradesViewModel : ModuloBase
    {
        #region Constructors

        public GradesViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloGradeRegion, typeof(GradeListaView).Name, new ResolucaoBase())
        {
        }

        #endregion Constructors
    }
}
