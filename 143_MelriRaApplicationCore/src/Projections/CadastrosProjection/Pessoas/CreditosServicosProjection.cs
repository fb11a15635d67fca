/*
 * Converts between CreditoServico domain objects and CreditoServicoDto in both directions, one at
 * a time or as collections. A null entity becomes a CreditoServicoDtoNull instance, and Morfar
 * turns that instance back into null. The collection methods send each element through these
 * single-item methods.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    using Application.Main.Dto.Cadastros.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
    using Infrastructure.Crosscutting.Helper;
    using System.Collections.Generic;
    using System.Linq;
    
    public static class CreditosServicosProjection
    {
        /// <summary>
        /// Copies only the service reference, the credit quantity and the price.
        /// ProdutoServicoEmpresaReferencia on the entity becomes ServicoReferencia on the DTO.
        /// </summary>
        public static CreditoServicoDto ProjectedAsDto(this CreditoServico creditoServico)
        {
            if (HelperObject.IsNull(creditoServico))
                return new CreditoServicoDtoNull();

            return new CreditoServicoDto
            {
                ServicoReferencia = creditoServico.ProdutoServicoEmpresaReferencia,
                QuantidadeCredito = creditoServico.QuantidadeCredito,
                Preco = creditoServico.Preco
            };
        }

        public static CreditoServico Morfar(this CreditoServicoDto creditoServicoDto)
        {
            if (HelperObject.Is<CreditoServicoDtoNull>(creditoServicoDto))
                return null;

            return Infrastructure.Crosscutting.FluentFactory<CreditoServicoFactory>.Init()
                .SetarServico(creditoServicoDto.ServicoReferencia)
                .SetarQuantidadeCredito(creditoServicoDto.QuantidadeCredito)
                .SetarPreco(creditoServicoDto.Preco)
                .Criar();
        }

        public static IEnumerable<CreditoServicoDto> ProjectedAsCollectionDto(this IEnumerable<CreditoServico> creditoServicos)
        {
            var creditoServicosEmpty = creditoServicos.ToListEmptyWhenNull();

            // Non-empty input is projected right away by ToList, and each null element becomes a
            // CreditoServicoDtoNull.
            return creditoServicosEmpty.Any()
                ? creditoServicosEmpty.Select(ProjectedAsDto).ToList()
                : Enumerable.Empty<CreditoServicoDto>();
        }

        public static IEnumerable<CreditoServico> MorfarCollection(this IEnumerable<CreditoServicoDto> creditoServicoDto)
        {
            // The emptiness check runs on a materialized copy, but Select runs over the original
            // sequence and stays lazy. Morfar therefore runs again each time the result is
            // enumerated, and each CreditoServicoDtoNull element comes out as a null entry.
            return creditoServicoDto.ToListEmptyWhenNull().Any()
                ? creditoServicoDto.Select(Morfar)
                : Enumerable.Empty<CreditoServico>();
        }
    }
}
