/*
 * Principal grade view model for registration. It shows a GradeCadastroViewModel over its Dto, and
 * its form wraps a new instance on the same Dto. Unlike the entry, exit and adjustment variants,
 * it copies no stock-per-company data into that instance.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{

    public class GradePrincipalCadastroViewModel : GradePrincipalViewModelBase
    {

        public GradePrincipalCadastroViewModel()
            : base(new EstoqueGradeDto())
        {

        }

        public GradePrincipalCadastroViewModel(EstoqueGradeDto dto)
            : base(dto)
        {

        }

        public override IFormulario CriarFormulario()
        {
            return new GradeFormulario(new GradePrincipalCadastroViewModel(Dto));
        }

        public override void ProjectedAsViewModel()
        {
            ViewModel = new GradeCadastroViewModel(Dto);
            ViewModel.ProjectedAsViewModel();
        }

    }

}
