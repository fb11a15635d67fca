/*
 * Converts price-change domain objects to DTOs and back, using null-object DTO subclasses in place
 * of null. ProjectedAsDto fills the price fields and hands the markup part to MarkupProjection. It
 * then passes the partly built DTO, with the entity, to another ProjectedAsDto overload. Morfar
 * and MorfarAtualizacaoPreco go the other way through AlteracaoPrecoFactory, and return null for a
 * null-object DTO.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco
{
    public static class AlteracaoPrecoProjection
    {
        public static AlteracaoPrecoDto ProjectedAsDto(this AlteracaoPreco alteracaoPreco)
        {
            if (HelperObject.IsNull(alteracaoPreco))
            {
                return new AlteracaoPrecoDtoNull();
            }

            // The object initializer fills only the price fields. The result then goes through a
            // ProjectedAsDto overload on the DTO that takes the entity, and its return is cast
            // back to AlteracaoPrecoDto.
            return (AlteracaoPrecoDto)new AlteracaoPrecoDto
            {
                Descricao = alteracaoPreco.Descricao.ToStringEmptyWhenNull(),
                Percentual = alteracaoPreco.Percentual,
                ValorCalculado = alteracaoPreco.Valor,
                ValorBase = alteracaoPreco.ValorBase,
                MargemBrutaDesconto = alteracaoPreco.Is<MargemBrutaDesconto>(),
                Markup = (alteracaoPreco as Markup).ProjectedAsDto()
            }.ProjectedAsDto(alteracaoPreco);
        }

        public static IEnumerable<AlteracaoPrecoDto> ProjectedAsCollectionDto(this IEnumerable<AlteracaoPreco> alteracoesPreco)
        {
            var alteracoes = alteracoesPreco.ToListEmptyWhenNull();
            if (alteracoes.Any())
            {
                return alteracoes.Select(ProjectedAsDto);
            }
            // Empty or null input gives an empty list typed with the null-object element.
            // Non-empty input is projected lazily, again on each enumeration.
            return new List<AlteracaoPrecoDtoNull>();
        }

        public static AlteracaoPreco Morfar(this AlteracaoPrecoDto alteracaoPrecoDto)
        {
            if (!alteracaoPrecoDto.Is<AlteracaoPrecoDtoNull>())
            {
                return
                    FluentFactory<AlteracaoPrecoFactory>.Init()
                        .SetarId(alteracaoPrecoDto.Id)
                        .SetarVersao(alteracaoPrecoDto.Versao)
                        .SetarAtivo(alteracaoPrecoDto.Ativo)
                        .SetarDescricao(alteracaoPrecoDto.Descricao)
                        .SetarPercentual(alteracaoPrecoDto.Percentual)
                        .SetarPercentualComissao(alteracaoPrecoDto.Markup.PercentualComissao)
                        .SetarPercentualImpostos(alteracaoPrecoDto.Markup.PercentualImposto)
                        .SetarPercentualCustosFixos(alteracaoPrecoDto.Markup.PercentualCustoFixo)
                        .SetarTipoCalculoParaMarkup(!alteracaoPrecoDto.Markup.Is<MarkupDtoNull>())
                        .SetarMargemBrutaDesconto(alteracaoPrecoDto.MargemBrutaDesconto)
                        .SetarValorBase(alteracaoPrecoDto.ValorBase)
                        .Criar();
            }
            return null;
        }

        public static AlteracaoPreco MorfarAtualizacaoPreco(this AlteracaoPrecoDto alteracaoPrecoDto)
        {
            if (!alteracaoPrecoDto.Is<AlteracaoPrecoDtoNull>())
            {
                return
                    FluentFactory<AlteracaoPrecoFactory>.Init()
                        .SetarValorAlterado(alteracaoPrecoDto.ValorCalculado)
                        .Criar();
            }
            return null;
        }
    }
}
