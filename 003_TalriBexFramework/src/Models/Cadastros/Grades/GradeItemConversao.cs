/*
 * Pairs a grid line with a grid column. Both start as LinhaColunaNull, and each setter replaces
 * one of them with a LinhaColuna that looks up its reference from the description.
 */
using TalriBex.Framework.Models.Cadastros.Grades.Objects;

namespace TalriBex.Framework.Models.Cadastros.Grades
{
    public class GradeItemConversao
    {
        public LinhaColuna Linha { get; private set; } = new LinhaColunaNull();

        public LinhaColuna Coluna { get; private set; } = new LinhaColunaNull();

        public void SetarLinha(string linha)
        {
            Linha = new LinhaColuna(linha);
        }

        public void SetarColuna(string coluna)
        {
            Coluna = new LinhaColuna(coluna);
        }
    }
}
