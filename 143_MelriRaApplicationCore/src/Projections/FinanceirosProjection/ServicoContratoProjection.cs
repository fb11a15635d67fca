/*
 * Maps ServicoContrato values to DTOs and back. Projection reads the linked product or service
 * through GetServico and projects it with the ProdutosServicos projection. It does not go through
 * EntityProjection, so no id or version is copied. Rebuilding takes the DTO's reference plus a
 * ProdutoServicoEmpresa collection supplied by the caller, and leaves matching them to
 * ServicoContrato.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class ServicoContratoProjection
    {
        public static ServicoContratoDto ProjectedAsDto(this ServicoContrato servico)
        {
            if (HelperObject.IsNull(servico))
            {
                return new ServicoContratoDtoNull();
            }
            return new ServicoContratoDto
            {
                ProdutoServicoEmpresa = servico.GetServico().ProjectedAsDto(),
                Valor = servico.Valor,
                ProdutoServicoEmpresaReferencia = servico.ProdutoServicoEmpresaReferencia
            };
        }

        public static IEnumerable<ServicoContratoDto> ProjectedAsCollectionDto(this IEnumerable<ServicoContrato> servicos)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(servicos);
            if (!list.Any())
            {
                // An empty list of the null-object type is returned. This is the shape
                // MorfarCollection checks for.
                IEnumerable<ServicoContratoDto> result = new List<ServicoContratoDtoNull>();
                return result;
            }
            return list.Select(ProjectedAsDto);
        }

        public static ServicoContrato Morfar(this ServicoContratoDto dto, IEnumerable<ProdutoServicoEmpresa> produtos)
        {

            // The whole products collection is passed in. Only ProdutoServicoEmpresaReferencia
            // from the DTO ties this item to one of them.
            return ServicoContrato.Criar()
               .ComProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
               .ComValor(dto.Valor)
               .ComProdutoServicoEmpresa(produtos);
        }

        public static IEnumerable<ServicoContrato> MorfarCollection(this IEnumerable<ServicoContratoDto> servicos, IEnumerable<ProdutoServicoEmpresa> produtos)
        {
            // The check looks for a sequence typed with ServicoContratoDtoNull items, which
            // ProjectedAsCollectionDto returns for empty input. That case maps to null rather than
            // to an empty sequence.
            if (!HelperObject.Is<IEnumerable<ServicoContratoDtoNull>>(servicos))
            {
                // Select is deferred, so each item is rebuilt against produtos only when the
                // result is enumerated.
                return servicos.Select(x => x.Morfar(produtos));
            }
            return null;
        }
    }
}
