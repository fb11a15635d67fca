/*
 * Turns Grade models into GradeConversao objects, copying the header fields and each item's row
 * and column. The extension runs every grade through the private converter and builds the whole
 * list at once. A grade that fails is logged and rethrown with its Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Grades;
using TalriBex.ServiceG5.Objects.Grades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections
{
    public static class GradeProjection
    {
        public static IEnumerable<GradeConversao> ProjectListModelAsConversao(this IEnumerable<Grade> grades)
        {
            return grades.Select(grade => { return ProjectModelAsConversao(grade); }).ToList();
        }

        private static GradeConversao ProjectModelAsConversao(Grade grade)
        {
            try
            {
                var gradeConversao = new GradeConversao();

                gradeConversao.SetarGrade(grade.Id, grade.Ativo, grade.Descricao);

                foreach (var gradeItem in grade.GradeItens)
                    gradeConversao.SetarGradeItem(gradeItem.GradeLinha.Linha, gradeItem.GradeColuna.Coluna);

                return gradeConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(grade);
                // For message "X" and Id 7 the new message is "X - Id Grade - 7". Its inner
                // exception becomes the caught exception's inner exception.
                throw new Exception(string.Format("{0} - Id Grade - {1}", ex.Message, grade.Id), ex.InnerException);
            }
        }
    }
}
