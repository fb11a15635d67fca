/*
 * Carries one purchase-order item built from a purchase suggestion: the company product reference,
 * quantity to order, needed stock and per-grade quantities.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;


namespace MelriRa.Application.Main.Dto.Entradas.SugestaoCompra
{
    public class ItemPedidoCompraSugestaoDto
    {
        public string ProdutoEmpresaReferencia { get; set; }
        public decimal QuantidadePedir { get; set; }
        public EstoqueDto EstoqueNecessario { get; set; }
        /// <summary>
        /// Starts as an empty list so enumeration works without a null check unless null is
        /// assigned.
        /// </summary>
        public IEnumerable<SugestaoCompraGradeDto> Grades { get; set; } = new List<SugestaoCompraGradeDto>();
    }
}
