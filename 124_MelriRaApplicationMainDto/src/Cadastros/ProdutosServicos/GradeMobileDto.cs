/*
 * Describes one grid cell of a product: its Id, CodigoBarras, Coluna and Linha values and its own
 * Estoque. No property has a default, so all start null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grades;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class GradeMobileDto
    {
        public string Id { get; set; }
		public string CodigoBarras { get; set; }
		public LinhaColunaDto Coluna { get; set; }
		public LinhaColunaDto Linha { get; set; }
		public EstoqueMobileDto Estoque { get; set; }
    }
}
