/*
 * Extends MovimentacaoPorProdutoDto for the report with an effective ICMS calculation base and
 * value and a sequence of per-movement items.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class SaidaSubstituicaoTributariaPorProdutoDto : MovimentacaoPorProdutoDto
    {
        public decimal BaseCalculoIcmsEfetivo { get; set; }
        
        public decimal ValorIcmsEfetivo { get; set; }
 
        public IEnumerable<ItemMovimentacaoPorProdutoDto> ItensMovimentacoes
        {
            get => _itensMovimentacoes;
            set => _itensMovimentacoes = value;
        }

        /// <summary>
        /// Empty by default, so ItensMovimentacoes can be enumerated on a freshly constructed
        /// instance.
        /// </summary>
        private IEnumerable<ItemMovimentacaoPorProdutoDto> _itensMovimentacoes = Enumerable.Empty<ItemMovimentacaoPorProdutoDto>();
    }
}
