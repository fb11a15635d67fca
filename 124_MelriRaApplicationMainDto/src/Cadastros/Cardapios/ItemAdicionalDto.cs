/*
 * Describes one add-on slot of a menu item: the referenced company product, the on-screen text,
 * display order, and minimum and maximum quantity values.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class ItemAdicionalDto
    {
        /// <summary>
        /// Both strings start empty, so a new instance carries no null text.
        /// </summary>
        [AllowNull]
        private string produtoEmpresaReferencia = string.Empty;
        [AllowNull]
        private string descricaoTela = string.Empty;
        public int Ordem { get; set; }
        public decimal QuantidadeMinima { get; set; }
        public decimal QuantidadeMaxima { get; set; }

        public string ProdutoEmpresaReferencia
        {
            get { return produtoEmpresaReferencia; }
            set { produtoEmpresaReferencia = value; }
        }

        public string DescricaoTela
        {
            get { return descricaoTela; }
            set { descricaoTela = value; }
        }
    }
}
