/*
 * Builds the GradeColuna select as a plain SqlSelect without joins; GradeQuery reaches columns
 * through GradeItem instead.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class GradeColunaQuery : Query<GradeColuna>
    {
        public override SqlSelect<GradeColuna> SqlQuery()
        {
            return new SqlSelect<GradeColuna>();
        }
    }
}
