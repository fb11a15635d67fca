/*
 * Pairs a GradeColuna with a GradeLinha, each held as object and id, within the Grade given by
 * GradeId.
 */
namespace TalriBex.ServiceG5.Objects.Grades
{
    public class GradeItem
    {
        public int Id { get; set; }
        public GradeColuna GradeColuna { get; set; }
        public int GradeColunaId { get; set; }
        public GradeLinha GradeLinha { get; set; }
        public int GradeLinhaId { get; set; }
        public int GradeId { get; set; }
    }
}
