/*
 * Converts disassembly production orders between domain entities and DTOs, in both directions.
 * ProjectedAsDto fills the order DTO and passes it, with the entity, through
 * EntityProjection.ProjectedAsDto. A null order becomes a null-object DTO, and Morfar turns that
 * null-object DTO back into null. The collection helpers turn null input into an empty list before
 * mapping each element. The report methods combine the order's Desmontagem record with a
 * caller-supplied ProdutoServicoEmpresa list, which they search to find each returned item's
 * description and unit.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao
{
    public static class OrdemDesmontagemProjection
    {
        /// <summary>
        /// Only a non-null order is mapped. Otherwise an OrdemProducaoDesmontagemDtoNull is
        /// returned, which is the type Morfar tests for before returning null.
        /// </summary>
        public static OrdemProducaoDesmontagemDto ProjectedAsDto(this OrdemDesmontagem ordemDesmontagem)
        {
            if (!HelperObject.IsNull(ordemDesmontagem))
            {
                // The cast back to OrdemProducaoDesmontagemDto throws if
                // EntityProjection.ProjectedAsDto returns another type. Inside ProdutoDesmontado,
                // QuantidadeNecessaria repeats the order's Quantidade. The product reference and
                // description are written both there and on the top-level DTO, so a change to one
                // mapping usually needs the other.
                return (OrdemProducaoDesmontagemDto)EntityProjection.ProjectedAsDto(new OrdemProducaoDesmontagemDto()
                {
                    Numero = ordemDesmontagem.Numero,
                    DataHoraEmissao = ordemDesmontagem.DataHoraEmissao,
                    Descricao = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.Descricao),
                    Quantidade = ordemDesmontagem.Quantidade,
                    Observacao = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.Observacao),
                    ProdutoDesmontado = new ItemEstoqueOrdemProducaoDto()
                    {
                        Estoque = ordemDesmontagem.EstoqueProdutoEmpresa.ProjectedAsDto(),
                        ProdutoReferencia = ordemDesmontagem.ProdutoDesmontadoReferencia.ToStringEmptyWhenDefault(),
                        QuantidadeNecessaria = ordemDesmontagem.Quantidade,
                        ProdutoDescricao = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.ProdutoDesmontadoDescricao),
                        UnidadeMedida = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.UnidadeMedida),
                        EstoqueSaida = ordemDesmontagem.ProdutoDesmontadoEstoque.ProjectedAsDto(),
                        ToText = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.ToTextRelatorio)
                    },
                    ProdutoDesmontadoReferencia = ordemDesmontagem.ProdutoDesmontadoReferencia.ToStringEmptyWhenDefault(),
                    ProdutoDesmontadoDescricao = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.ProdutoDesmontadoDescricao),
                    SituacoesDisponiveis = ordemDesmontagem.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                    Situacao = ordemDesmontagem.Situacao.ProjectedAsDto(),
                    Historicos = ordemDesmontagem.Historicos.ProjectedAsCollectionDto(),
                    DuracaoString = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.TempoDesmontagemString)
                }, ordemDesmontagem);
            }

            return new OrdemProducaoDesmontagemDtoNull();
        }

        /// <summary>
        /// Null or empty input yields an empty sequence typed as the null-object DTO, which fits
        /// the return type through covariance. The non-empty branch returns an unmaterialized
        /// Select, so ProjectedAsDto runs again on every enumeration of the result.
        /// </summary>
        public static IEnumerable<OrdemProducaoDesmontagemDto> ProjectedAsCollectionDto(this IEnumerable<OrdemDesmontagem> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();
            
            if (!itensList.Any())
                    return Enumerable.Empty<OrdemProducaoDesmontagemDtoNull>();

            return itensList.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Builds the disassembly view: the given items become MateriasPrimas, and the order's Id
        /// is turned into OrdemProducaoReferencia. The ToText of ProdutoProduzido comes from
        /// EstoqueInformacaoRelatorio over EstoqueProdutoEmpresa rather than from the order's
        /// ToTextRelatorio. ProdutoDescricao is read here, whereas ProjectedAsDto reads
        /// ProdutoDesmontadoDescricao.
        /// </summary>
        public static OrdemDeDesmontagemDto ProjectedAsOrdemDesmontagemDto(this OrdemDesmontagem ordemDesmontagem, IEnumerable<ItemOrdemProducaoDesmontagem> itens)
        {
            var ordemProducaoDesmontagemDto = new OrdemDeDesmontagemDto()
            {
                MateriasPrimas = itens.ProjectedAsCollectionDto(),
                NumeroOrdemProducao = ordemDesmontagem.Numero,
                OrdemProducaoReferencia = ordemDesmontagem.Id.ToStringEmptyWhenDefault(),
                QuantidadeADesmontar = ordemDesmontagem.Quantidade,
                ProdutoProduzido = new ItemOrdemDesmontagemDto()
                {
                    ProdutoReferencia = ordemDesmontagem.ProdutoDesmontadoReferencia.ToStringEmptyWhenDefault(),
                    UnidadeMedida = ordemDesmontagem.UnidadeMedida.ToStringEmptyWhenNull(),
                    ProdutoDescricao = ordemDesmontagem.ProdutoDescricao.ToStringEmptyWhenNull(),
                    EstoqueUtilizado = ordemDesmontagem.EstoqueProdutoEmpresa.ProjectedAsDto(),
                    ToText = EstoqueInformacaoRelatorio.ToTextRelatorio(ordemDesmontagem.EstoqueProdutoEmpresa)
                }
            };

            return ordemProducaoDesmontagemDto;            
        }

        /// <summary>
        /// Null or empty item lists give an empty sequence. Otherwise the items are projected once
        /// and stored in a list, so enumerating the result several times does not map them again.
        /// </summary>
        public static IEnumerable<ItemOrdemDesmontagemDto> ProjectedAsCollectionDto(this IEnumerable<ItemOrdemProducaoDesmontagem> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<ItemOrdemDesmontagemDto>();

            var itensCollection = itensList.Select(ProjectedAsDto).ToList();
            return itensCollection;
        }

        /// <summary>
        /// Maps one item field by field. ToText is copied as it is, without the null-to-empty
        /// conversion used for UnidadeMedida and ProdutoDescricao.
        /// </summary>
        public static ItemOrdemDesmontagemDto ProjectedAsDto(this ItemOrdemProducaoDesmontagem itemOrdemDesmontagem)
        {
            var itemDto = new ItemOrdemDesmontagemDto()
            {
                ProdutoReferencia = itemOrdemDesmontagem.ProdutoServicoReferencia.ToStringEmptyWhenDefault(),
                UnidadeMedida = itemOrdemDesmontagem.UnidadeMedida.ToStringEmptyWhenNull(),
                ProdutoDescricao = itemOrdemDesmontagem.ProdutoDescricao.ToStringEmptyWhenNull(),
                EstoqueUtilizado = itemOrdemDesmontagem.EstoqueUtilizado.ProjectedAsDto(),
                Quantidade = itemOrdemDesmontagem.Quantidade,
                ToText = itemOrdemDesmontagem.ToTextRelatorio
            };

            return itemDto;
        }

        /// <summary>
        /// Rebuilds the entity from the DTO through the fluent factory. The company reference and
        /// user name come from the caller, not the DTO. Situation, history and stock fields of the
        /// DTO are not passed to the factory.
        /// </summary>
        public static OrdemDesmontagem Morfar(this OrdemProducaoDesmontagemDto ordemProducaoDesmontagemDto, string empresaReferencia, string nomeUsuario)
        {
            // A null-object DTO, as produced by ProjectedAsDto for a null order, maps back to a
            // null entity instead of a factory-built one.
            if (HelperObject.Is<OrdemProducaoDesmontagemDtoNull>(ordemProducaoDesmontagemDto))
            {
                return null;
            }

            var ordemDesmontagem = FluentFactory<OrdemDesmontagemFactory>.Init()
                .SetarId(ordemProducaoDesmontagemDto.Id)
                .SetarVersao(ordemProducaoDesmontagemDto.Versao)
                .SetarDataHoraEmissao(ordemProducaoDesmontagemDto.DataHoraEmissao)
                .SetarQuantidade(ordemProducaoDesmontagemDto.Quantidade)
                .SetarNumero(ordemProducaoDesmontagemDto.Numero)
                .SetarDescricao(ordemProducaoDesmontagemDto.Descricao)
                .SetarObservacao(ordemProducaoDesmontagemDto.Observacao)
                .SetarProdutoDesmontadoReferencia(ordemProducaoDesmontagemDto.ProdutoDesmontadoReferencia)
                .SetarProdutoDesmontadoDescricao(ordemProducaoDesmontagemDto.ProdutoDesmontadoDescricao)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarNomeUsuario(nomeUsuario)
                .Criar();

            return ordemDesmontagem;
        }
        /// <summary>
        /// Report projection. It takes its times, the produced quantity and the stock text from the
        /// order's Desmontagem record, so QuantidadeDesmontada is the quantity held in
        /// Desmontagem.Estoque, not the planned Quantidade. The produtosServicosEmpresa list is
        /// passed down so each item can look up its product description and unit.
        /// </summary>
        public static DesmontagemRelatorioDto ProjectedAsDesmontagemRelatorioDto(this OrdemDesmontagem ordemDesmontagem, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            return new DesmontagemRelatorioDto()
            {
                NumeroOrdemProducao = ordemDesmontagem.Numero,
                DataHoraInicio = ordemDesmontagem.Desmontagem.DataHoraInicio,
                DataHoraFim = ordemDesmontagem.Desmontagem.DataHoraFim,
                ProdutoProduzido = new DesmontagemItemRelatorioDto()
                {
                    ProdutoDescricao = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.ProdutoDesmontadoDescricao),
                    UnidadeMedida = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.UnidadeMedida),
                    InformacaoEstoque = HelperString.ToStringEmptyWhenNull(ordemDesmontagem.ToTextRelatorio),
                    QuantidadeDesmontada = ordemDesmontagem.Desmontagem.Estoque.Quantidade,
                    InformacaoEstoqueDesmontada = EstoqueInformacaoRelatorio.ToTextRelatorio(ordemDesmontagem.Desmontagem.Estoque),
                },
                Itens = ordemDesmontagem.Desmontagem.Itens.ProjectedAsCollectionDesmontagemRelatorioDto(produtosServicosEmpresa),
                Colaboradores = ordemDesmontagem.Desmontagem.Colaboradores.ProjectedAsCollectionDto()
            };
        }

        /// <summary>
        /// Null or empty input gives an empty sequence. Otherwise each item is projected against
        /// the same produtosServicosEmpresa list, and the results are stored in a list so the
        /// lookups run only once.
        /// </summary>
        public static IEnumerable<DesmontagemItemRelatorioDto> ProjectedAsCollectionDesmontagemRelatorioDto(this IEnumerable<ItemDesmontagem> itens, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var itensCollection = itens.ToListEmptyWhenNull();

            if (!itensCollection.Any())
                return Enumerable.Empty<DesmontagemItemRelatorioDto>();

            IEnumerable<DesmontagemItemRelatorioDto> projecao = itensCollection.Select(x => x.ProjectedAsDesmontagemRelatorioDto(produtosServicosEmpresa)).ToList();
            return projecao;
        }

        public static DesmontagemItemRelatorioDto ProjectedAsDesmontagemRelatorioDto(this ItemDesmontagem itemDesmontagem, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Takes the first ProdutoServicoEmpresa whose ProdutoServicoReferencia equals the
            // item's ProdutoReferencia. If the caller's list holds duplicates, the earliest one
            // wins. The match is then converted with To<ProdutoEmpresa> to reach the Produto's
            // description and unit.
            var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(itemDesmontagem.ProdutoReferencia));

            // The description has non-printable characters removed, and the unit is the
            // UnidadeMedida's Sigla. InformacaoEstoqueDesmontada stays empty when the stock text
            // is null or empty. Otherwise the text gets a heading, so a stock text X becomes
            // "Quantidade retornada:" plus a newline plus X. ToTextRelatorio is evaluated once for
            // the test and again for the value.
            var itemRelatorioDto = new DesmontagemItemRelatorioDto
            {
                ProdutoDescricao = produtoServicoEmpresa.To<ProdutoEmpresa>().Produto.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                UnidadeMedida = produtoServicoEmpresa.To<ProdutoEmpresa>().Produto.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                QuantidadeDesmontada = itemDesmontagem.Estoque.Quantidade,
                InformacaoEstoqueDesmontada = string.IsNullOrEmpty(EstoqueInformacaoRelatorio.ToTextRelatorio(itemDesmontagem.Estoque)) ?
                    string.Empty :
                    "Quantidade retornada:\n" + EstoqueInformacaoRelatorio.ToTextRelatorio(itemDesmontagem.Estoque)
            };

            return itemRelatorioDto;
        }
    }
}
