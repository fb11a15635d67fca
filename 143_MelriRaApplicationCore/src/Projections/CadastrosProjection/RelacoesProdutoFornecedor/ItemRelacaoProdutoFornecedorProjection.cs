/*
 * Converts supplier–product relation items between domain entities and DTOs in both directions,
 * using null-object DTOs for absent values. ProjectedAsDto copies the entity's fields into a new
 * DTO and then sets SituacaoTributaria according to which tax-situation kind the entity holds.
 * ProjectedAsCollectionDto applies ProjectedAsDto to every element. Morfar goes back through the
 * fluent factory, taking the product and supplier as entities the caller has already loaded.
 * MorfarCollection finds each DTO's product by parsing the DTO's product Id as an ObjectId.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesProdutoFornecedor
{
    public static class ItemRelacaoProdutoFornecedorProjection
    {
        public static ItemRelacaoProdutoFornecedorDto ProjectedAsDto(
            this ItemRelacaoProdutoServicoEmpresaFornecedor itemRelacaoProdutoFornecedor)
        {
            // A null entity yields an ItemRelacaoProdutoFornecedorDtoNull instance rather than
            // null, so this method never returns null.
            if (itemRelacaoProdutoFornecedor.IsNull())
            {
                return new ItemRelacaoProdutoFornecedorDtoNull();
            }

            //ItemRelacaoProdutoFornecedorDto
            var itemRelacaoProdutoFornecedorDto = (ItemRelacaoProdutoFornecedorDto) new ItemRelacaoProdutoFornecedorDto
            {
                CodigoFornecedor = itemRelacaoProdutoFornecedor.CodigoFornecedor,
                ProdutoServicoEmpresa = itemRelacaoProdutoFornecedor.ProdutoServicoEmpresa.ProjectedAsDto(),
                FatorConversao = itemRelacaoProdutoFornecedor.FatorConversao.ProjectedAsDto(),
                OperacaoFiscal = itemRelacaoProdutoFornecedor.OperacaoFiscal.ProjectedAsDto(),
                UnidadeMedidaFornecedor = itemRelacaoProdutoFornecedor.UnidadeMedidaFornecedor.ToStringEmptyWhenNull(),
            }.ProjectedAsDto(itemRelacaoProdutoFornecedor as EntityBase);

            itemRelacaoProdutoFornecedor.SituacaoTributaria
                ?.ToDo<CSOSN>(csosn =>
                {
                    itemRelacaoProdutoFornecedorDto.SituacaoTributaria =
                        (SituacaoTributariaDto) itemRelacaoProdutoFornecedor.SituacaoTributaria.ToCSOSN()
                            .ProjectedAsDto();
                });

            itemRelacaoProdutoFornecedor.SituacaoTributaria
                ?.ToDo<CSTICMS>(cstIcms =>
                {
                    itemRelacaoProdutoFornecedorDto.SituacaoTributaria =
                        (SituacaoTributariaDto) itemRelacaoProdutoFornecedor.SituacaoTributaria.ToCSTICMS()
                            .ProjectedAsDto();
                });

            return itemRelacaoProdutoFornecedorDto;
        }

        public static IEnumerable<ItemRelacaoProdutoFornecedorDto> ProjectedAsCollectionDto(
            this IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> itensRelacaoProdutoFornecedorDto)
        {
            // A null input becomes an empty list, so null and empty input both end in the empty
            // result below.
            var itensRelacaoProdutoFornecedor = itensRelacaoProdutoFornecedorDto.ToListEmptyWhenNull();
            if (itensRelacaoProdutoFornecedor.Any())
            {
                // Select is deferred, so each enumeration of the returned sequence runs
                // ProjectedAsDto again on every item.
                return itensRelacaoProdutoFornecedor.Select(ProjectedAsDto);
            }

            // The sequence is typed with the null DTO but is returned as
            // IEnumerable<ItemRelacaoProdutoFornecedorDto> through IEnumerable covariance; it
            // holds no elements.
            var retornoNulo = Enumerable.Empty<ItemRelacaoProdutoFornecedorDtoNull>();
            return retornoNulo;
        }

        public static ItemRelacaoProdutoServicoEmpresaFornecedor Morfar(
            this ItemRelacaoProdutoFornecedorDto itemRelacaoProdutoFornecedorDto,
            ProdutoServicoEmpresa produtoServicoEmpresa, Pessoa fornecedor)
        {
            // A null-object DTO maps to a null entity; any other DTO is built with the product and
            // supplier passed in by the caller, not with values resolved from the DTO's own
            // product reference.
            if (HelperObject.Is<ItemRelacaoProdutoFornecedorDtoNull>(itemRelacaoProdutoFornecedorDto) == false)
            {
                return FluentFactory<ItemRelacaoProdutoServicoEmpresaFornecedorFactory>.Init()
                    .SetarCodigoFornecedor(itemRelacaoProdutoFornecedorDto.CodigoFornecedor)
                    .SetarProdutoServicoEmpresa(produtoServicoEmpresa)
                    .SetarFatorConversao(itemRelacaoProdutoFornecedorDto.FatorConversao.Morfar())
                    .SetarOperacaoFiscal(itemRelacaoProdutoFornecedorDto.OperacaoFiscal.Morfar())
                    .SetarFornecedor(fornecedor)
                    .SetarId(itemRelacaoProdutoFornecedorDto.Id)
                    .SetarRemover(itemRelacaoProdutoFornecedorDto.Remover)
                    .SetarCodigoSituacaoTributaria(itemRelacaoProdutoFornecedorDto.SituacaoTributaria.Codigo)
                    .SetarUnidadeMedidaFornecedor(itemRelacaoProdutoFornecedorDto.UnidadeMedidaFornecedor)
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> MorfarCollection(
            this IEnumerable<ItemRelacaoProdutoFornecedorDto> itensRelacaoProdutoFornecedorDto,
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas, Pessoa fornecedor)
        {
            var itensRelacaoProdutoFornecedor = itensRelacaoProdutoFornecedorDto.ToListEmptyWhenNull();
            if (itensRelacaoProdutoFornecedor.Any())
            {
                // For each DTO the product is looked up by Id in produtoServicoEmpresas, and with
                // no match FirstOrDefault passes null to Morfar. ObjectId.Parse throws on an Id
                // string that is not a valid ObjectId, and because Select is deferred this happens
                // only when the result is enumerated.
                return itensRelacaoProdutoFornecedor.Select(x => x.Morfar(
                    produtoServicoEmpresas.FirstOrDefault(i =>
                        i.Id.Equals(ObjectId.Parse(x.ProdutoServicoEmpresa.Id))), fornecedor));
            }

            // Unlike ProjectedAsCollectionDto, null or empty input returns null here, not an empty
            // sequence.
            return null;
        }
    }
}
