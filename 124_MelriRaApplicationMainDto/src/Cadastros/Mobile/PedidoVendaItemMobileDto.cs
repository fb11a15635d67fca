/*
 * One line of a mobile sales order, holding price, quantity, discounts and total as stored values
 * with no calculation inside.
 */
using NullGuard;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class PedidoVendaItemMobileDto
    {
        public int Numero { get; set; }
        public bool Cancelado { get; set; }
        public string Codigo { get; set; } = string.Empty;
        public string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string UnidadeMedida { get; set; } = string.Empty;
        public string Observacao { get; set; } = string.Empty;
        public decimal PrecoUnitario { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// Desconto, DescontoCalculado and DescontoDigitado are separate stored values, and nothing
        /// here keeps them or Total consistent.
        /// </summary>
        public decimal Desconto { get; set; }
        public decimal DescontoCalculado { get; set; }
        public decimal Total { get; set; }
        public decimal DescontoDigitado { get; set; }
        /// <summary>
        /// AllowNull exempts this property from NullGuard's null checks, so it may stay null, since
        /// it has no initializer.
        /// </summary>
        [AllowNull]
        public CondicaoEspecialMobileDto CondicaoEspecial { get; set; }
    }
}
