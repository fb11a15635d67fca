/*
 * Editable form over an EstoqueGradeDto. It takes the dto from the given principal grade view
 * model and adds one grade tab wrapping that view model.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{

    public class GradeFormulario : FormularioEditavel<EstoqueGradeDto>
    {

        public GradeFormulario(GradePrincipalViewModelBase produtoGradeViewModel)
            : base(produtoGradeViewModel.Dto)
        {
            AdicionarProjetarAbas(new GradeAbaViewModel(produtoGradeViewModel));
        }

    }

}
