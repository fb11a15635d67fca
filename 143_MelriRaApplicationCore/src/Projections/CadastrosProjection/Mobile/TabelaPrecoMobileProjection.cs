/*
 * Turns price tables into mobile DTOs for single items or sequences. The table's operation
 * supplies the percentage, whether it is a discount and its calculation base. Each table item
 * becomes an item DTO that carries the parent table's Id as its reference.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class TabelaPrecoMobileProjection
    {
        public static TabelaPrecoMobileDto ProjectedAsMobileDto(this TabelaPreco tabelaPreco)
        {
            // A null table returns an empty DTO without calling ProjectedAsDto.
            if (tabelaPreco.IsNull()) return new TabelaPrecoMobileDto();
            return (TabelaPrecoMobileDto)new TabelaPrecoMobileDto
            {
                // IsBaseCalculoPrecoVenda is true only when the operation's base is
                // BaseCalculoTabelaPreco.PrecoVenda. BaseCalculo still carries the raw enum value
                // for any other base.
                Percentual = tabelaPreco.Operacao.Percentual,
                Descricao = tabelaPreco.Descricao.ToStringEmptyWhenNull(),
                IsDesconto = tabelaPreco.Operacao.Is<Desconto>(),
                IsBaseCalculoPrecoVenda = tabelaPreco.Operacao.BaseCalculoTabelaPreco == BaseCalculoTabelaPreco.PrecoVenda,
                BaseCalculo = tabelaPreco.Operacao.BaseCalculoTabelaPreco,
                Itens = tabelaPreco.Itens.Select(item => new TabelaPrecoItemMobileDto
                {
                    Preco = item.Preco,
                    PrecoReferencia = item.PrecoReferencia.ToStringEmptyWhenDefault(),
                    TabelaPrecoReferencia = tabelaPreco.Id.ToStringEmptyWhenDefault(),
                    EmpresaReferencia = item.EmpresaReferencia.ToStringEmptyWhenDefault(),
                    PercentualComissao = item.PercentualComissaoItem
                }),
                TipoItensTabelaPreco = tabelaPreco.TipoItensTabelaPreco,
                PercentualComissao = tabelaPreco.PercentualComissao
            }.ProjectedAsDto(tabelaPreco);
        }

        /// <summary>
        /// The input is materialized once, null or empty gives an empty sequence, and each table is
        /// projected lazily on enumeration.
        /// </summary>
        public static IEnumerable<TabelaPrecoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<TabelaPreco> tabelasPreco)
        {
            var result = tabelasPreco.ToListEmptyWhenNull();
            if (!result.Any()) return Enumerable.Empty<TabelaPrecoMobileDto>();
            return result.Select(ProjectedAsMobileDto);
        }
    }
}
