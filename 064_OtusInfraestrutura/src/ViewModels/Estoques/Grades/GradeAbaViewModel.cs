/*
 * Supplies the grade form's tab, passing the fixed title "GRADES", a subtitle and the principal
 * grade view model to AbaPrincipalViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{

    public class GradeAbaViewModel : AbaPrincipalViewModelBase
    {

        public GradeAbaViewModel(IViewModelPrincipal viewModel) : base("GRADES", "Código de barras, quantidade", viewModel)
        {

        }

    }

}
