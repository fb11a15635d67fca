/*
 * Builds the GradeLinha select as a plain SqlSelect without joins; GradeQuery reaches rows through
 * GradeItem instead.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.Grades;
using TalriBex.ServiceG5.Queries.Base;

namespace TalriBex.ServiceG5.Queries.Cadastros
{
    public class GradeLinhaQuery : Query<GradeLinha>
    {
        public override SqlSelect<GradeLinha> SqlQuery()
        {
            return new SqlSelect<GradeLinha>();
        }
    }
}
