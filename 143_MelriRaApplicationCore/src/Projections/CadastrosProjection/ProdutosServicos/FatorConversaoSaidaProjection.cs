using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;


namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    /// <summary>
    /// Maps output conversion factors between domain objects and DTOs; the "utilizado" form also
    /// carries the area or volume quantity and the three dimensions.
    /// </summary>
    public static class FatorConversaoSaidaProjection
    {
        /// <summary>
        /// Metodo responsavel por converter um item de fator de conversão para um DTO
        /// </summary>
        /// <param name="fatorConversaoSaida">Parâmetro contendo o item do fator de conversão a ser convertido</param>
        /// <returns>Retorno contendo o dto do item de fator de conversão</returns>
        public static FatorConversaoSaidaDto ProjectedAsDto(this ItemFatorConversaoSaida fatorConversaoSaida)
        {
            // No null check here: a null item throws when its properties are read, so callers must
            // filter nulls first.
            return new FatorConversaoSaidaDto
            {
                Descricao = fatorConversaoSaida.Descricao,
                FatorConversaoQuantidade = fatorConversaoSaida.FatorConversaoQuantidade,
                Multiplicacao = fatorConversaoSaida.Multiplicacao,
                CalculaMetrosQuadrados = fatorConversaoSaida.CalculaMetrosQuadrados,
                CalculaMetrosCubicos = fatorConversaoSaida.CalculaMetrosCubicos,
                Arredondar = fatorConversaoSaida.Arredondar,
                UtilizaPrecoAlternativo = fatorConversaoSaida.UtilizaPrecoAlternativo,
                PrecoAlternativo = fatorConversaoSaida.PrecoAlternativo,
                CodigoBarras = fatorConversaoSaida.CodigoBarras
            };
        }

        /// <summary>
        /// Metodo responsavel por converter um item de fator de conversão para um DTO
        /// </summary>
        /// <param name="fatorConversaoSaida">Parâmetro contendo o item do fator de conversão a ser convertido</param>
        /// <returns>Retorno contendo o dto do item de fator de conversão</returns>
        public static FatorConversaoSaidaDto ProjectedAsDto(this FatorConversaoSaida fatorConversaoSaida)
        {
            // A null factor becomes the null-object DTO, which MorfarFatorUtilizado turns back
            // into null.
            if (HelperObject.IsNull(fatorConversaoSaida))
                return new FatorConversaoSaidaDtoNull();

            return new FatorConversaoSaidaDto
            {
                Descricao = fatorConversaoSaida.Descricao,
                FatorConversaoQuantidade = fatorConversaoSaida.FatorConversaoQuantidade,
                Multiplicacao = fatorConversaoSaida.Multiplicacao,
                CalculaMetrosQuadrados = fatorConversaoSaida.CalculaMetrosQuadrados,
                CalculaMetrosCubicos = fatorConversaoSaida.CalculaMetrosCubicos,
                Arredondar = fatorConversaoSaida.Arredondar,
                UtilizaPrecoAlternativo = fatorConversaoSaida.UtilizaPrecoAlternativo,
                PrecoAlternativo = fatorConversaoSaida.PrecoAlternativo,
                CodigoBarras = fatorConversaoSaida.CodigoBarras,
                QuantidadeAreavolume = fatorConversaoSaida.QuantidadeAreaVolume,
                Comprimento = fatorConversaoSaida.Comprimento,
                Largura = fatorConversaoSaida.Largura,
                Profundidade = fatorConversaoSaida.Profundidade
            };
        }

        /// <summary>
        /// Metodo responsavel por converter uma lista de itens de fator de conversão para uma coleção de DTo
        /// </summary>
        /// <param name="fatorConversaoSaida">Parâmetro contendo os itens do fator de conversão a serem convertidos</param>
        /// <returns>Retorno contendo uma coleção de dtos dos itens do fator de conversão</returns>
        public static IEnumerable<FatorConversaoSaidaDto> ProjectedAsCollectionDto(this IEnumerable<ItemFatorConversaoSaida> fatorConversaoSaida)
        {
            // Null gives an empty sequence, but null elements inside the sequence still reach
            // ProjectedAsDto and throw.
            return !HelperObject.IsNull(fatorConversaoSaida) ? fatorConversaoSaida.Select(ProjectedAsDto) : Enumerable.Empty<FatorConversaoSaidaDto>();
        }

        /// <summary>
        /// Metodo responsável por converter um dto contendo os dados de um item do fator de conversão em um item do fator de conversão
        /// </summary>
        /// <param name="fatorConversaoSaida">Parâmetro contendo os dados do dto a ser convertido</param>
        /// <returns>Retorno contendo o item do fator de conversão</returns>
        public static ItemFatorConversaoSaida Morfar(this FatorConversaoSaidaDto fatorConversaoSaida)
        {
            // Builds an ItemFatorConversaoSaida without the area, volume or dimension fields, so a
            // DTO carrying them loses those values on this path.
            return FluentFactory<FatorConversaoSaidaFactory>.Init()
                .SetarDescricao(fatorConversaoSaida.Descricao)
                .SetarFatorConversaoQuantidade(fatorConversaoSaida.FatorConversaoQuantidade)
                .SetarMultiplicacao(fatorConversaoSaida.Multiplicacao)
                .SetarCalculaMetrosQuadrados(fatorConversaoSaida.CalculaMetrosQuadrados)
                .SetarCalculaMetrosCubicos(fatorConversaoSaida.CalculaMetrosCubicos)
                .SetarArredondar(fatorConversaoSaida.Arredondar)
                .SetarUtilizaPrecoAlternativo(fatorConversaoSaida.UtilizaPrecoAlternativo)
                .SetarUtilizaPrecoAlternativo(fatorConversaoSaida.UtilizaPrecoAlternativo)
                .SetarPrecoAlternativo(fatorConversaoSaida.PrecoAlternativo)
                .SetarCodigoBarras(fatorConversaoSaida.CodigoBarras)
                .Criar();
        }

        /// <summary>
        /// Metodo responsável por converter um dto contendo os dados de um item do fator de conversão em um item do fator de conversão
        /// </summary>
        /// <param name="fatorConversaoSaida">Parâmetro contendo os dados do dto a ser convertido</param>
        /// <returns>Retorno contendo o item do fator de conversão</returns>
        public static FatorConversaoSaida MorfarFatorUtilizado(this FatorConversaoSaidaDto fatorConversaoSaida)
        {
            // Only the null-object DTO is mapped to null here; a plain null DTO is not matched by
            // this test and fails when its fields are read.
            return !HelperObject.Is<FatorConversaoSaidaDtoNull>(fatorConversaoSaida)
                ? FluentFactory<FatorConversaoSaidaUtilizadoFactory>.Init()
                    .SetarDescricao(fatorConversaoSaida.Descricao)
                    .SetarFatorConversaoQuantidade(fatorConversaoSaida.FatorConversaoQuantidade)
                    .SetarMultiplicacao(fatorConversaoSaida.Multiplicacao)
                    .SetarCalculaMetrosQuadrados(fatorConversaoSaida.CalculaMetrosQuadrados)
                    .SetarCalculaMetrosCubicos(fatorConversaoSaida.CalculaMetrosCubicos)
                    .SetarArredondar(fatorConversaoSaida.Arredondar)
                    .SetarUtilizaPrecoAlternativo(fatorConversaoSaida.UtilizaPrecoAlternativo)
                    .SetarPrecoAlternativo(fatorConversaoSaida.PrecoAlternativo)
                    .SetarCodigoBarras(fatorConversaoSaida.CodigoBarras)
                    .SetarQuantidadeAreaVolume(fatorConversaoSaida.QuantidadeAreavolume)
                    .SetarComprimento(fatorConversaoSaida.Comprimento)
                    .SetarLargura(fatorConversaoSaida.Largura)
                    .SetarProfundidade(fatorConversaoSaida.Profundidade)
                    .Criar()
                : null;
        }

        /// <summary>
        /// Metodo responsavel por converter uma coleção de DTOs em uma lista de itens de fatores de conversão
        /// </summary>
        /// <param name="fatoresConversaoSaidaDto">Parâmetro contendo a coleção de dtos a ser convertida</param>
        /// <returns>Retorno contendo a lista de itens de fatores de conversão em itens</returns>
        public static IEnumerable<ItemFatorConversaoSaida> MorfarCollection(this IEnumerable<FatorConversaoSaidaDto> fatoresConversaoSaidaDto)
        {
            // The null check runs on a copied list but Select runs on the original sequence, so a
            // source that can be read only once is enumerated twice.
            return fatoresConversaoSaidaDto.ToListEmptyWhenNull().Any() ? fatoresConversaoSaidaDto.Select(Morfar) : Enumerable.Empty<ItemFatorConversaoSaida>();
        }

        #region Mobile
        /// <summary>
        /// Metodo responsável por converter coleção de ItemFatorConversaoSaida em coleção de FatorConversaoSaidaMobileDto
        /// </summary>
        /// <param name="fatoresConversaoSaida">coleção de ItemFatorConversaoSaida a ser convertida</param>
        /// <returns>coleção de FatorConversaoSaidaMobileDto convertida</returns>
        public static IEnumerable<FatorConversaoSaidaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida)
        {
            // As in MorfarCollection, the emptiness test copies the source and Select then
            // enumerates the original again.
            return !fatoresConversaoSaida.ToListEmptyWhenNull().Any() ? Enumerable.Empty<FatorConversaoSaidaMobileDto>() : fatoresConversaoSaida.Select(ProjectedAsMobileDto);
        }

        /// <summary>
        /// Metodo responsável por converter um ItemFatorConversaoSaida para um FatorConversaoSaidaMobileDto
        /// </summary>
        /// <param name="fatorConversaoSaida">ItemFatorConversaoSaida a ser convertido</param>
        /// <returns>FatorConversaoSaidaMobileDto convertido</returns>
        public static FatorConversaoSaidaMobileDto ProjectedAsMobileDto(this ItemFatorConversaoSaida fatorConversaoSaida)
        {
            // The mobile DTO carries the same fields as the desktop item DTO, set in a different
            // order, and has no dimensions.
            return new FatorConversaoSaidaMobileDto
            {
                Descricao = fatorConversaoSaida.Descricao,
                FatorConversaoQuantidade = fatorConversaoSaida.FatorConversaoQuantidade,
                CalculaMetrosQuadrados = fatorConversaoSaida.CalculaMetrosQuadrados,
                Multiplicacao = fatorConversaoSaida.Multiplicacao,
                Arredondar = fatorConversaoSaida.Arredondar,
                CalculaMetrosCubicos = fatorConversaoSaida.CalculaMetrosCubicos,
                UtilizaPrecoAlternativo = fatorConversaoSaida.UtilizaPrecoAlternativo,
                PrecoAlternativo = fatorConversaoSaida.PrecoAlternativo,
                CodigoBarras = fatorConversaoSaida.CodigoBarras
            };
        }
        #endregion
    }
}
