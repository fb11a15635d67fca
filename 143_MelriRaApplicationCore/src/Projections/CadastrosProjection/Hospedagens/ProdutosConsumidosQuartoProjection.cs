/*
 * Converts room-consumed product entities to DTOs and back, one item or a whole sequence at a
 * time. A null entity becomes a ProdutosConsumidosQuartoDtoNull marker on the way out, and that
 * marker turns back into a null entity on the way in, so the two directions mirror each other.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class ProdutosConsumidosQuartoProjection
    {
        public static ProdutosConsumidosQuartoDto ProjectedAsDto(this ProdutosConsumidosQuarto produtoConsumido)
        {
            if (HelperObject.IsNull(produtoConsumido))
                return new ProdutosConsumidosQuartoDtoNull();

            // Only reference, description and quantity are copied; no Id, Ativo or Versao is set,
            // because no base ProjectedAsDto call is chained here as it is in the other
            // projections.
            return 
                new ProdutosConsumidosQuartoDto
                {
                    ProdutoReferencia = produtoConsumido.ProdutoReferencia.ToStringEmptyWhenNull(),
                    ProdutoDescricao = produtoConsumido.ProdutoDescricao.ToStringEmptyWhenNull(),
                    QuantidadeConsumida = produtoConsumido.QuantidadeConsumida
                };
        }

        public static IEnumerable<ProdutosConsumidosQuartoDto> ProjectedAsCollectionDto(this IEnumerable<ProdutosConsumidosQuarto> produtosConsumidos)
        {
            // The input is copied into a list once, but the returned Select is lazy, so each
            // enumeration of the result projects every item again; an empty input yields an empty
            // List of the marker type, accepted as the return type through IEnumerable covariance.
            List<ProdutosConsumidosQuarto> _produtosConsumidos = produtosConsumidos.ToListEmptyWhenNull();

            if (_produtosConsumidos.Any())
                return _produtosConsumidos.Select(produtoConsumido => produtoConsumido.ProjectedAsDto());

            return new List<ProdutosConsumidosQuartoDtoNull>();
        }

        public static ProdutosConsumidosQuarto Morfar(this ProdutosConsumidosQuartoDto produtoConsumido)
        {
            if (!HelperObject.Is<ProdutosConsumidosQuartoDtoNull>(produtoConsumido))
            {
                // The factory receives only reference and quantity; the DTO's description is not
                // passed on.
                return FluentFactory<ProdutosConsumidosQuartoFactory>
                    .Init()
                    .SetarProdutoReferencia(produtoConsumido.ProdutoReferencia.ToStringEmptyWhenNull())
                    .SetarQuantidadeConsumida(produtoConsumido.QuantidadeConsumida)
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<ProdutosConsumidosQuarto> MorfarCollection(this IEnumerable<ProdutosConsumidosQuartoDto> produtosDto)
        {
            // The emptiness check runs on a copied list, but Select runs over produtosDto itself,
            // and any marker item in it maps to a null element.
            return 
                produtosDto.ToListEmptyWhenNull().Any() ? 
                    produtosDto.Select(produtoDto => produtoDto.Morfar()) : 
                    Enumerable.Empty<ProdutosConsumidosQuarto>();
        }
    }
}
