/*
 * Holds one item line of a transaction: barcode, description, an integer quantity and several
 * stored price, transfer, discount and total amounts.
 */
using NullGuard;
namespace MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm
{
    public class ItemTransacaoPbmDto
    {
        /// <summary>
        /// Text fields start as empty strings, so a new item reads empty text rather than null.
        /// </summary>
        private string codigoBarras = string.Empty;
        public string CodigoBarras
        {
            get { return codigoBarras; }
            set { codigoBarras = value; }
        }

        private string descricao = string.Empty;
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        /// <summary>
        /// Quantidade is an int, while the money fields are decimal; Total and TotalRepasse are
        /// stored rather than computed from quantity and price.
        /// </summary>
        public int Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal Repasse { get; set; }
        public decimal Total { get; set; }
        public decimal TotalRepasse { get; set; }
        public decimal Desconto { get; set; }
        public decimal PrecoFarmacia { get; set; }
    }
}
