/*
 * Integer Id paired with a string Coluna, used by GradeItem and ProdutoGrade.
 */
namespace TalriBex.ServiceG5.Objects.Grades
{
    public class GradeColuna
    {
        public int Id { get; set; }
        public string Coluna { get; set; }
    }
}
