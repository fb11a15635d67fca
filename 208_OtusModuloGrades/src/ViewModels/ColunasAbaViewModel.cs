/*
 * Auxiliary tab for the columns editor; it passes the fixed key "COLUNAS", the title "Cadastro de
 * colunas" and the wrapped view model to its base.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class ColunasAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Constructors

        public ColunasAbaViewModel(IViewModelDtoBase viewModel)
            : base("COLUNAS", "Cadastro de colunas", viewModel)
        {
        }

        #endregion Constructors
    }
}
