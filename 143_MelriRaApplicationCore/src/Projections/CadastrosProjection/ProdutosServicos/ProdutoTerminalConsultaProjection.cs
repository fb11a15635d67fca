/*
 * Maps price-lookup terminal items to DTOs that carry a barcode, a description and a sale price,
 * one item at a time or as a sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ProdutoTerminalConsultaProjection
    {
        public static ProdutoTerminalConsultaDto ProjectedAsDto(
            this ProdutoTerminalConsulta produtoTerminalConsulta)
        {
            // A null barcode or description becomes an empty string, and PrecoVenda is copied as
            // is.
            return new ProdutoTerminalConsultaDto
            {
                CodigoBarra = HelperString.ToStringEmptyWhenNull(produtoTerminalConsulta.CodigoBarra),
                Descricao = HelperString.ToStringEmptyWhenNull(produtoTerminalConsulta.Descricao),
                PrecoVenda = produtoTerminalConsulta.PrecoVenda
            };
        }

        public static IEnumerable<ProdutoTerminalConsultaDto>
            ProjectedAsCollectionDto(this IEnumerable<ProdutoTerminalConsulta> produtosTerminalConsulta)
        {
            // The list helper is used only to test for emptiness, with null counting as empty. The
            // Select then runs lazily over the original sequence rather than the list, so that
            // sequence is enumerated again each time the result is read.
            return HelperIEnumerable.ToListEmptyWhenNull(produtosTerminalConsulta).Any()
                ? produtosTerminalConsulta
                    .Select(produtoTerminalConsulta => produtoTerminalConsulta.ProjectedAsDto())
                : Enumerable.Empty<ProdutoTerminalConsultaDto>();
        }
    }
}
