/*
 * A grade item: a barcode, a row and a column, plus its own Normal quantities. An empty or null
 * row or column name becomes a LinhaColunaNull object instead of a LinhaColuna. ItemGradeNull
 * builds an item with empty strings and zero quantities.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Grades.Objects;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque
{
    public class ItemGradeNull : ItemGrade
    {
        public ItemGradeNull()
            : base(string.Empty, string.Empty, string.Empty, 0m, 0m, 0m)
        {
        }
    }

    public class ItemGrade
    {
        /// <summary>
        /// The parameter order is minimum then maximum, the reverse of Normal's. The call to Normal
        /// below swaps them back.
        /// </summary>
        public ItemGrade(string codigoBarras, string linha, string coluna, decimal? quantidade, decimal? quantidadeMinima, decimal? quantidadeMaxima)
        {
            SetarCodigoBarras(codigoBarras);
            Linha = !string.IsNullOrEmpty(linha) ? new LinhaColuna(linha) : (LinhaColuna) new LinhaColunaNull();

            Coluna = !string.IsNullOrEmpty(coluna) ? new LinhaColuna(coluna) : (LinhaColuna) new LinhaColunaNull();

            Estoque = new Normal(quantidade, quantidadeMaxima, quantidadeMinima, "");
        }

        /// <summary>
        /// Also called by Grade.ValidarGrade to blank a duplicate barcode after construction.
        /// </summary>
        public void SetarCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras.ToStringEmpty();
        }

        public string CodigoBarras { get; private set; }
        public LinhaColuna Linha { get; }
        public LinhaColuna Coluna { get; }
        public Normal Estoque { get; }
    }
}
