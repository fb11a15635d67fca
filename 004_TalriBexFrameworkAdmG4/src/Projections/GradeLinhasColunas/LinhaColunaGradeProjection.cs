/*
 * Extension that projects a sequence of LinhaColuna models into LinhaColunaConversao objects,
 * copying only Codigo and Descricao into each one.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.FrameworkAdmG4.Projections.GradeLinhasColunas
{
    public static class LinhaColunaGradeProjection
    {
        public static IEnumerable<LinhaColunaConversao> ProjectListModelAsConversao(
            this IEnumerable<LinhaColuna> linhasColunas)
        {
            // ToList runs the projection at once, so callers get a filled list instead of a
            // deferred query. A null source throws from Select.
            return linhasColunas.Select(ProjectModelAsConversao).ToList();
        }

        private static LinhaColunaConversao ProjectModelAsConversao(LinhaColuna linhaColuna)
        {
            var linhaColunaConversao = new LinhaColunaConversao();
            linhaColunaConversao.SetarLinhaColuna(linhaColuna.Codigo, linhaColuna.Descricao);
            return linhaColunaConversao;
        }
    }
}
