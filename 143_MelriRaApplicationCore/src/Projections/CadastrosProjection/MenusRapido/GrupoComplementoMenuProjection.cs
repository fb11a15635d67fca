/*
 * Converts a GrupoComplementoMenuRapido between its domain form and its web and mobile DTOs, in
 * both directions. The single-item projections copy scalar fields directly and pass the nested
 * group, the add-on and bonus items and the price table to their own projections. Each collection
 * variant turns a null input into an empty list, returns an empty sequence when there is nothing
 * to map, and otherwise maps lazily with Select. Morfar rebuilds the domain object through the
 * Criar/Com… fluent chain and keeps only the ids of the nested group and price table DTOs.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido
{
    public static class GrupoComplementoMenuProjection
    {
        /// <summary>
        /// Referencia becomes an empty string when null, and TabelaPrecoReferencia is rendered with
        /// a plain ToString. The full price table DTO is built from grupoMenu.ObterTabelaPreco(),
        /// while the reference is read from the property.
        /// </summary>
        public static GrupoComplementoMenuRapidoDto ProjectedAsDto(this GrupoComplementoMenuRapido grupoMenu)
        {
            return new GrupoComplementoMenuRapidoDto
            {
                Referencia = HelperString.ToStringEmptyWhenNull(grupoMenu.Referencia),
                GrupoReferencia = grupoMenu.GrupoMenuReferencia,
                Grupo = GrupoMenuProjection.ProjectedAsDto(grupoMenu.GrupoMenu),
                Adicionais = ItemAdicionalMenuProjection.ProjectedAsCollectionDto(grupoMenu.Adicionais),
                Bonificacoes = ItemAdicionalMenuProjection.ProjectedAsCollectionDto(grupoMenu.Bonificacoes),
                PredefinicoesCadastradas = grupoMenu.PredefinicoesCadastradas,
                PredefinicoesSelecionadas = grupoMenu.PredefinicoesSelecionadas,
                Ordem = grupoMenu.Ordem,
                Visivel = grupoMenu.Visivel,
                ValorBeneficio = grupoMenu.ValorBeneficio,
                QuantidadeMaxima = grupoMenu.QuantidadeMaxima,
                QuantidadeMinima = grupoMenu.QuantidadeMinima,
                UtilizarItemMaiorValor = grupoMenu.UtilizarItemMaiorValor,
                TabelaPreco = TabelaPrecoProjection.ProjectedAsDto(grupoMenu.ObterTabelaPreco()),
                TabelaPrecoReferencia = grupoMenu.TabelaPrecoReferencia.ToString()
            };
        }

        /// <summary>
        /// Null or empty input gives Enumerable.Empty. Otherwise the result is a deferred Select
        /// over the copied list, so a DTO is built each time the sequence is enumerated.
        /// </summary>
        public static IEnumerable<GrupoComplementoMenuRapidoDto> ProjectedAsCollectionDto(this IEnumerable<GrupoComplementoMenuRapido> itensAdicional)
        {
            var gruposMenu = HelperIEnumerable.ToListEmptyWhenNull(itensAdicional);
            if (!gruposMenu.Any())
                return Enumerable.Empty<GrupoComplementoMenuRapidoDto>();

            return gruposMenu.Select(ProjectedAsDto);
        }

        public static GrupoComplementoMenuRapido Morfar(this GrupoComplementoMenuRapidoDto dto)
        {
            // A null DTO maps to null instead of throwing. Below it, dto.Grupo and dto.TabelaPreco
            // are dereferenced, so both must be non-null.
            if (HelperObject.IsNull(dto)) return null;
            // From the nested group DTO only Grupo.Id is kept. The price table reference comes
            // from TabelaPreco.Id through TryParseReferencia, and the other nested fields are
            // ignored. Adicionais and Bonificacoes are rebuilt by the item projection's
            // MorfarCollection.
            return GrupoComplementoMenuRapido.Criar()
                .ComGrupoMenu(dto.Grupo.Id)
                .ComReferencia(HelperString.ToStringEmptyWhenNull(dto.Referencia))
                .ComAdicionais(dto.Adicionais.MorfarCollection())
                .ComBonificacoes(dto.Bonificacoes.MorfarCollection())
                .ComPredefinicoesCadastradas(dto.PredefinicoesCadastradas)
                .ComPredefinicoesSelecionadas(dto.PredefinicoesSelecionadas)
                .ComOrdem(dto.Ordem)
                .ComVisivel(dto.Visivel)
                .ComQuantidadeMaxima(dto.QuantidadeMaxima)
                .ComQuantidadeMinima(dto.QuantidadeMinima)
                .ComValorBeneficio(dto.ValorBeneficio)
                .ComUtilizarItemMaiorValor(dto.UtilizarItemMaiorValor)
                .ComTabelaPrecoReferencia(dto.TabelaPreco.Id.TryParseReferencia());
        }

        /// <summary>
        /// Same shape as ProjectedAsCollectionDto: null or empty gives an empty sequence, and
        /// mapping is deferred. A null element produces a null entry, because Morfar returns null
        /// for it.
        /// </summary>
        public static IEnumerable<GrupoComplementoMenuRapido> MorfarCollection(this IEnumerable<GrupoComplementoMenuRapidoDto> dtos)
        {
            var gruposMenuAdicional = HelperIEnumerable.ToListEmptyWhenNull(dtos);
            if (!gruposMenuAdicional.Any())
                return Enumerable.Empty<GrupoComplementoMenuRapido>();

            return gruposMenuAdicional.Select(Morfar);
        }

        /// <summary>
        /// Unlike ProjectedAsDto, this copies Referencia as is, so it can stay null. It projects
        /// the group with its mobile projection and sends no TabelaPreco object. It writes the
        /// price table reference with ToStringOrEmpty.
        /// </summary>
        public static GrupoComplementoMenuRapidoMobileDto ProjectedAsMobileDto(this GrupoComplementoMenuRapido grupoMenu)
        {
            return new GrupoComplementoMenuRapidoMobileDto
            {
                GrupoReferencia = grupoMenu.GrupoMenuReferencia,
                Grupo = grupoMenu.GrupoMenu.ProjectedAsMobileDto(),
                Adicionais = ItemAdicionalMenuProjection.ProjectedAsCollectionDto(grupoMenu.Adicionais),
                Bonificacoes = ItemAdicionalMenuProjection.ProjectedAsCollectionDto(grupoMenu.Bonificacoes),
                PredefinicoesCadastradas = grupoMenu.PredefinicoesCadastradas,
                PredefinicoesSelecionadas = grupoMenu.PredefinicoesSelecionadas,
                Ordem = grupoMenu.Ordem,
                Visivel = grupoMenu.Visivel,
                ValorBeneficio = grupoMenu.ValorBeneficio,
                QuantidadeMaxima = grupoMenu.QuantidadeMaxima,
                QuantidadeMinima = grupoMenu.QuantidadeMinima,
                UtilizarItemMaiorValor = grupoMenu.UtilizarItemMaiorValor,
                Referencia = grupoMenu.Referencia,
                TabelaPrecoReferencia = grupoMenu.TabelaPrecoReferencia.ToStringOrEmpty()
            };
        }

        /// <summary>
        /// Null or empty input gives an empty sequence; otherwise each group is projected lazily
        /// when enumerated.
        /// </summary>
        public static IEnumerable<GrupoComplementoMenuRapidoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<GrupoComplementoMenuRapido> itensAdicional)
        {
            var gruposMenu = HelperIEnumerable.ToListEmptyWhenNull(itensAdicional);
            if (!gruposMenu.Any())
                return Enumerable.Empty<GrupoComplementoMenuRapidoMobileDto>();

            return gruposMenu.Select(ProjectedAsMobileDto);
        }
    }
}
