using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.FrameworkAdmG4.Projections
{
    /// <summary>
    /// Define os métodos de extensão para projetar a grade AdmG4 para a grade do Conversor.
    /// </summary>
    public static class GradeProjection
    {
        /// <summary>
        /// Projeta a coleção de Grades da AdmG4 para a coleção de grades do Conversor.
        /// </summary>
        public static IEnumerable<GradeConversao> ProjectListModelAsConversao(this IEnumerable<Grade> grades)
        {
            // ToList runs the projection at once, so a bad grade throws here rather than later
            // when the result is enumerated.
            return grades.Select(grade => ProjectModelAsConversao(grade)).ToList();
        }

        #region Métodos Privados

        /// <summary>
        /// Projeta a Grade da AdmG4 para a Grade do Conversor. 
        /// </summary>
        private static GradeConversao ProjectModelAsConversao(Grade grade)
        {
            try
            {
                var gradeConversao = new GradeConversao();

                // The grade header is set before its items, and each item keeps the row and column
                // pair exactly as exported.
                gradeConversao.SetarGrade(codigo: grade.Codigo,
                                          statusCadastro: grade.Ativo,
                                          descricao: grade.Descricao);

                foreach (GradeItem gradeItem in grade.Itens)
                {
                    gradeConversao.SetarGradeItem(linha: gradeItem.Linha, coluna: gradeItem.Coluna);
                }

                return gradeConversao;
            }
            catch (Exception ex)
            {
                // The grade is logged before rethrowing; the new exception keeps only the inner
                // exception of the original, not the original itself.
                ErrorInfo.GerarLog(grade);
                throw new Exception($"{ex.Message} - Código Unidade de Medida - {grade.Codigo}", ex.InnerException);
            }
        }

        #endregion
    }
}
