/*
 * Maps SincronizacaoEcommerce records and their ProdutoSincronizacaoEcommerce items between domain
 * and DTO form. The public ProjectedAsDto and ProjectedAsCollectionDto overloads build DTOs, and
 * the product collection overload works through the private per-product ProjectedAsDto. Morfar
 * goes the other way: it rebuilds the record with SincronizacaoEcommerceFactory, and it rebuilds
 * the products through the private MorfarCollection and per-product Morfar. A null record maps to
 * SincronizacaoEcommerceDtoNull, and that placeholder maps back to null. Each collection method
 * returns an empty sequence when its materialised list is empty.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class SincronizacaoEcommerceProjection
    {
        public static SincronizacaoEcommerceDto ProjectedAsDto(this SincronizacaoEcommerce sincronizacaoEcommerce)
        {
            // A null entity short-circuits to the placeholder. Otherwise only Descricao and
            // DataSincronizacao are set here, and EntityProjection fills the shared entity fields.
            // The cast back throws if another type returns.
            return sincronizacaoEcommerce.IsNull()
                ? new SincronizacaoEcommerceDtoNull()
                : (SincronizacaoEcommerceDto) EntityProjection.ProjectedAsDto(
                    new SincronizacaoEcommerceDto
                    {
                        Descricao = sincronizacaoEcommerce.Descricao.ToStringEmptyWhenNull(),
                        DataSincronizacao = sincronizacaoEcommerce.DataSincronizacao
                    }, sincronizacaoEcommerce);
        }

        public static IEnumerable<SincronizacaoEcommerceDto> ProjectedAsCollectionDto(this IEnumerable<SincronizacaoEcommerce> sincronizacoesEcommerce)
        {
            var dtos = sincronizacoesEcommerce.ToListEmptyWhenNull();
            // Select(ProjectedAsDto) resolves by element type to the overload taking
            // SincronizacaoEcommerce, and the projection runs again on each enumeration.
            return dtos.Any() ? dtos.Select(ProjectedAsDto) : Enumerable.Empty<SincronizacaoEcommerceDto>();
        }

        public static IEnumerable<ProdutoSincronizacaoEcommerceDto> ProjectedAsCollectionDto(this IEnumerable<ProdutoSincronizacaoEcommerce> produtosSincronizacaoEcommerce)
        {
            var dtos = produtosSincronizacaoEcommerce.ToListEmptyWhenNull();
            // Here the method group resolves to the private product overload below, since the
            // elements are ProdutoSincronizacaoEcommerce.
            return dtos.Any() ? dtos.Select(ProjectedAsDto) : Enumerable.Empty<ProdutoSincronizacaoEcommerceDto>();
        }

        /// <summary>
        /// The product itself is dereferenced for every field, so each element must be non-null.
        /// Numbers, flags and prices are copied as they are, while text fields pass through the
        /// string helpers.
        /// </summary>
        private static ProdutoSincronizacaoEcommerceDto ProjectedAsDto(this ProdutoSincronizacaoEcommerce produtoSincronizacaoEcommerce)
        {
            return new ProdutoSincronizacaoEcommerceDto
            {
                Quantidade = produtoSincronizacaoEcommerce.Quantidade,
                QuantidadeMaxima = produtoSincronizacaoEcommerce.QuantidadeMaxima,
                QuantidadeMinima = produtoSincronizacaoEcommerce.QuantidadeMinima,
                EmDestaque = produtoSincronizacaoEcommerce.EmDestaque,
                FichaTecnica = produtoSincronizacaoEcommerce.FichaTecnica.ToStringEmptyWhenNull(),
                Especificacoes = produtoSincronizacaoEcommerce.Especificacoes.ToStringEmptyWhenNull(),
                Descricao = produtoSincronizacaoEcommerce.Descricao.ToStringEmptyWhenNull(),
                ProdutoEmpresaReferencia = produtoSincronizacaoEcommerce.ProdutoEmpresaReferencia.ToStringOrEmpty(),
                ProdutoEmpresaDescricao = produtoSincronizacaoEcommerce.ProdutoEmpresaDescricao.ToStringEmptyWhenNull(),
                TabelaPrecoReferencia = produtoSincronizacaoEcommerce.TabelaPrecoReferencia.ToStringEmptyWhenDefault(),
                TabelaPrecoDescricao = produtoSincronizacaoEcommerce.TabelaPrecoDescricao.ToStringEmptyWhenNull(),
                PromocaoDescricao = produtoSincronizacaoEcommerce.PromocaoDescricao.ToStringEmptyWhenNull(),
                PrecoOriginal = produtoSincronizacaoEcommerce.PrecoOriginal,
                PrecoPromocional = produtoSincronizacaoEcommerce.PrecoPromocional,
                NomeArquivo = produtoSincronizacaoEcommerce.NomeArquivo.ToStringEmptyWhenNull(),
                Altura = produtoSincronizacaoEcommerce.Altura,
                FreteGratis = produtoSincronizacaoEcommerce.FreteGratis,
                Comprimento = produtoSincronizacaoEcommerce.Comprimento,
                Largura = produtoSincronizacaoEcommerce.Largura,
                Peso = produtoSincronizacaoEcommerce.Peso,
                DiasReposicao = produtoSincronizacaoEcommerce.DiasReposicao,
                Grades = produtoSincronizacaoEcommerce.Grades.ProjectedAsCollectionDto(),
                ExportarCsv = produtoSincronizacaoEcommerce.ExportarCsv
            };
        }

        public static SincronizacaoEcommerce Morfar(this SincronizacaoEcommerceDto dto, string idEmpresa)
        {
            // A SincronizacaoEcommerceDtoNull becomes null, mirroring ProjectedAsDto.
            if (dto.Is<SincronizacaoEcommerceDtoNull>()) return null;

            // The rebuilt entity carries the DTO's Id, Ativo and Versao, while the company
            // reference comes from the idEmpresa argument.
            return FluentFactory<SincronizacaoEcommerceFactory>.Init()
                .SetarDescricao(dto.Descricao)
                .SetarEmpresaReferencia(idEmpresa)
                .SetarProdutos(dto.Produtos.MorfarCollection())
                .SetarId(dto.Id)
                .SetarAtivo(dto.Ativo)
                .SetarVersao(dto.Versao)
                .Criar();
        }

        private static IEnumerable<ProdutoSincronizacaoEcommerce> MorfarCollection(this IEnumerable<ProdutoSincronizacaoEcommerceDto> produtosSincronizacaoEcommerce)
        {
            var dtos = produtosSincronizacaoEcommerce.ToListEmptyWhenNull();
            // Select(Morfar) resolves to the private per-product overload, as the elements are
            // ProdutoSincronizacaoEcommerceDto.
            return dtos.Any() ? dtos.Select(Morfar) : Enumerable.Empty<ProdutoSincronizacaoEcommerce>();
        }

        private static ProdutoSincronizacaoEcommerce Morfar(this ProdutoSincronizacaoEcommerceDto produtoSincronizacaoEcommerce)
        {
            // Criar starts a fluent chain whose last call, ComGrade, yields the product. Only
            // fields with a Com step are carried back. TabelaPrecoDescricao, PromocaoDescricao and
            // the two prices that ProjectedAsDto fills are not set here.
            return ProdutoSincronizacaoEcommerce.Criar()
                .ComQuantidade(produtoSincronizacaoEcommerce.Quantidade)
                .ComQuantidadeMaxima(produtoSincronizacaoEcommerce.QuantidadeMaxima)
                .ComQuantidadeMinima(produtoSincronizacaoEcommerce.QuantidadeMinima)
                .ComEmDestaque(produtoSincronizacaoEcommerce.EmDestaque)
                .ComFichaTecnica(produtoSincronizacaoEcommerce.FichaTecnica)
                .ComEspecificacoes(produtoSincronizacaoEcommerce.Especificacoes)
                .ComDescricao(produtoSincronizacaoEcommerce.Descricao)
                .ComProdutoEmpresaReferencia(produtoSincronizacaoEcommerce.ProdutoEmpresaReferencia)
                .ComProdutoEmpresaDescricao(produtoSincronizacaoEcommerce.ProdutoEmpresaDescricao)
                .ComTabelaPrecoReferencia(produtoSincronizacaoEcommerce.TabelaPrecoReferencia)
                .ComNomeArquivo(produtoSincronizacaoEcommerce.NomeArquivo)
                .ComFreteGratis(produtoSincronizacaoEcommerce.FreteGratis)
                .ComPeso(produtoSincronizacaoEcommerce.Peso)
                .ComAltura(produtoSincronizacaoEcommerce.Altura)
                .ComLargura(produtoSincronizacaoEcommerce.Largura)
                .ComComprimento(produtoSincronizacaoEcommerce.Comprimento)
                .ComDiasReposicao(produtoSincronizacaoEcommerce.DiasReposicao)
                .ComExportarCsv(produtoSincronizacaoEcommerce.ExportarCsv)
                .ComGrade(produtoSincronizacaoEcommerce.Grades.MorfarCollection());
        }
    }
}
