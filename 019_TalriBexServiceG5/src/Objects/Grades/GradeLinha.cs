/*
 * Integer Id paired with a string Linha, the counterpart of GradeColuna.
 */
namespace TalriBex.ServiceG5.Objects.Grades
{
    public class GradeLinha
    {
        public int Id { get; set; }
        public string Linha { get; set; }
    }
}
