/*
 * Main tab of the grade form; it passes the key "GRADE", the title "Dados principais" and the
 * principal view model to its base.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class GradeAbaViewModel : AbaPrincipalViewModelBase
    {
        #region Constructors

        public GradeAbaViewModel(IViewModelPrincipal viewModel)
            : base("GRADE", "Dados principais", viewModel)
        {
        }

        #endregion Constructors
    }
}
