/*
 * Adds no behavior of its own; since it derives from ItemGradeCadastroViewModel, the base type
 * checks treat it as editable with available quantity hidden.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    public class ItemGradeEntradaCadastroViewModel : ItemGradeCadastroViewModel
    {
        public ItemGradeEntradaCadastroViewModel(GradeDto dto)
            : base(dto)
        {
        }
    }
}
