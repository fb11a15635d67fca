/*
 * Extends MovimentacaoPorProdutoDto with effective ICMS base and value totals and a nested list of
 * per-movement item rows.
 */
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class EntradaSubstituicaoTributariaPorProdutoDto : MovimentacaoPorProdutoDto
    {
        public decimal BaseCalculoIcmsEfetivo { get; set; } = 0;
        public decimal ValorIcmsEfetivo { get; set; } = 0;
        /// <summary>
        /// Starts as an empty sequence, so a report can enumerate it without a null check unless a
        /// caller assigns null.
        /// </summary>
        public IEnumerable<ItemMovimentacaoPorProdutoDto> ItensMovimentacoes { get; set; } = Enumerable.Empty<ItemMovimentacaoPorProdutoDto>();
    }
}
