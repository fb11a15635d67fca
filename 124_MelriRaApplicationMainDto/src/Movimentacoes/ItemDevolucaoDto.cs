/*
 * Describes one item line with prices, stock entries, and product and seller fields. The totals
 * and the text key are recomputed from those fields on every read and are never stored.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [NullGuard(ValidationFlags.All)]
    public class ItemDevolucaoDto
    {
        public Int32 NumeroItem { get; set; }
        public Int64 NumeroDocumento { get; set; }
        public String MovimentacaoReferencia { get; set; } = String.Empty;
        public Boolean Cancelado { get; set; }
        public Decimal PrecoUnitario { get; set; }
        public Decimal PrecoUnitarioGerarCredito { get; set; }
        /// <summary>
        /// Defaults to the null-object EstoqueDto so that Total and TotalGerarCredito can read
        /// Estoque.Quantidade before any stock is assigned.
        /// </summary>
        public EstoqueDto Estoque { get; set; } = new EstoqueDtoNull();
        public String ProdutoServicoEmpresaReferencia { get; set; } = String.Empty;
        public String Codigo { get; set; } = String.Empty;
        public String Descricao { get; set; } = String.Empty;
        public String Unidade { get; set; } = String.Empty;
        public String VendedorReferencia { get; set; } = String.Empty;
        public String NomeVendedor { get; set; } = String.Empty;
        public EstoqueDto EstoqueVenda { get; set; } = new EstoqueDtoNull();
        /// <summary>
        /// Multiplies the unit price by Estoque.Quantidade and passes the product to the
        /// two-decimal helper; TotalGerarCredito does the same with PrecoUnitarioGerarCredito.
        /// </summary>
        public Decimal Total => HelperDecimal.ArredondarParaDuasCasasDecimais(PrecoUnitario * Estoque.Quantidade);
        public Decimal TotalGerarCredito => HelperDecimal.ArredondarParaDuasCasasDecimais(PrecoUnitarioGerarCredito * Estoque.Quantidade);
        /// <summary>
        /// Joins Descricao and then Codigo with one space, so 'Café' and 'A1' become 'Café A1',
        /// before removing diacritics and lowercasing.
        /// </summary>
        public String ToText => HelperString.RemoveDiacritics(String.Join(" ", Descricao, Codigo)).ToLower();
    }
}
