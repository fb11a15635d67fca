/*
 * Principal grade view model for stock exit. It shows one GradeSaidaViewModel built from the Dto
 * and the stock-per-company data, with no add or edit cycle and no working copy. CriarFormulario
 * copies that stock data into the form's own instance.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{

    public class GradePrincipalSaidaViewModel : GradePrincipalViewModelBase, IEstoqueSaida
    {

        public GradePrincipalSaidaViewModel()
            : base(new EstoqueGradeDto())
        {

        }

        public GradePrincipalSaidaViewModel(EstoqueGradeDto dto)
            : base(dto)
        {

        }

        public override IFormulario CriarFormulario()
        {
            var produtoGradeViewModel = new GradePrincipalSaidaViewModel(Dto);
            produtoGradeViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
            return new GradeFormulario(produtoGradeViewModel);
        }

        public override void ProjectedAsViewModel()
        {
            ViewModel = new GradeSaidaViewModel(Dto, EstoqueProdutoEmpresa);
            ViewModel.ProjectedAsViewModel();
        }

    }

}
