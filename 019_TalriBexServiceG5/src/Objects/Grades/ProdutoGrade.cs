/*
 * Entry for a ProdutoEmpresaId: Barras and a decimal Quantidade for one GradeColuna and GradeLinha
 * pair, each held as object and id.
 */
namespace TalriBex.ServiceG5.Objects.Grades
{
    public class ProdutoGrade
    {
        public int Id { get; set; }
        public string Barras { get; set; }
        public decimal Quantidade { get; set; }
        public GradeColuna GradeColuna { get; set; }
        public int GradeColunaId { get; set; }
        public GradeLinha GradeLinha { get; set; }
        public int GradeLinhaId { get; set; }
        public int ProdutoEmpresaId { get; set; }

    }
}
