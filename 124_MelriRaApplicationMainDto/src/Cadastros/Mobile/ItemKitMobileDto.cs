/*
 * One product line inside a mobile kit, identified by reference strings and barcode, with
 * quantity, sale price and a stored total.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class ItemKitMobileDto
    {
        public string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        public string ProdutoReferencia { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string UnidadeMedida { get; set; } = string.Empty;
        public string CodigoBarras { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public decimal PrecoVenda { get; set; }
        /// <summary>
        /// Nothing here derives Total from Quantidade and PrecoVenda.
        /// </summary>
        public decimal Total { get; set; }
    }
}
