/*
 * Merges grid rows and grid columns into one list of LinhaColunaConversao. Each item keeps only an
 * Id and its text.
 */
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.ServiceG5.Objects.Grades;
using System.Collections.Generic;

namespace TalriBex.FrameworkG5.Projections.GradeLinhasColunas
{
    public static class LinhaColunaGradeProjection
    {
        /// <summary>
        /// Not an extension method. All rows are added before all columns, so only the position in
        /// the list tells a row from a column.
        /// </summary>
        public static IEnumerable<LinhaColunaConversao> ProjectListModelAsConversao(IEnumerable<GradeLinha> linhas, IEnumerable<GradeColuna> colunas)
        {
            var linhasColunas = new List<LinhaColunaConversao>();

            foreach (var linha in linhas)
            {
                linhasColunas.Add(ProjectModelAsConversao(linha.Id, linha.Linha));
            }

            foreach (var coluna in colunas)
            {
                linhasColunas.Add(ProjectModelAsConversao(coluna.Id, coluna.Coluna));
            }

            return linhasColunas;
        }

        /// <summary>
        /// Unlike the other projections there is no try/catch, so errors reach the caller
        /// unchanged.
        /// </summary>
        static LinhaColunaConversao ProjectModelAsConversao(int id, string linhaColuna)
        {
            var linhaColunaConversao = new LinhaColunaConversao();
            linhaColunaConversao.SetarLinhaColuna(id, linhaColuna);
            return linhaColunaConversao;
        }
    }
}
