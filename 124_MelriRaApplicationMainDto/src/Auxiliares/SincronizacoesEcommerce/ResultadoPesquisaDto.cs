/*
 * Bundles the outcome of a product search for e-commerce synchronization: error messages, warning
 * messages and the products found.
 */
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    [NullGuard(ValidationFlags.Properties)]
    public class ResultadoPesquisaDto
    {
        /// <summary>
        /// Each list starts as an empty sequence, so a result with no errors, warnings or products
        /// needs no null checks.
        /// </summary>
        public IEnumerable<string> Erros { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<string> Avisos { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<ProdutoSincronizacaoEcommerceDto> Produtos { get; set; } = Enumerable.Empty<ProdutoSincronizacaoEcommerceDto>();
    }
}
