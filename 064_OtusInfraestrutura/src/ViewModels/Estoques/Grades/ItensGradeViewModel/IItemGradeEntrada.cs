/*
 * Lets a grade entry item receive its LinhaColunaDto row and column definitions in a single call.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Grades;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades.ItensGradeViewModel
{
    public interface IItemGradeEntrada
    {
        void SetarLinhaColuna(IEnumerable<LinhaColunaDto> linhasColunas);
    }
}
