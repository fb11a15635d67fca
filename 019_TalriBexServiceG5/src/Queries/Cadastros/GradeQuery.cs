/*
 * Builds the Grade select: GradeItem is left-joined by GradeId, then each item's GradeColuna and
 * GradeLinha by the item's ids, so a grade with no items still returns with empty item, column and
 * row parts.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class GradeQuery : Query<Grade>
    {
        public override SqlSelect<Grade> SqlQuery()
        {
            return new SqlSelect<Grade>()
                .LeftJoin<Grade, GradeItem>((gr, grItem) => gr.Id == grItem.GradeId)
                .LeftJoin<GradeItem, GradeColuna>((grItem, grColuna) => grItem.GradeColunaId == grColuna.Id)
                .LeftJoin<GradeItem, GradeLinha>((grItem, grLinha) => grItem.GradeLinhaId == grLinha.Id);
        }
    }
}
