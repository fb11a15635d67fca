/*
 * Maps price tables and their operation type between domain and DTO form. ProjectedAsDto returns
 * null-object DTOs for null inputs and flattens an ITipoOperacao into a TipoOperacaoDto. The
 * Morfar methods reverse this through fluent factories and return null for null-object DTOs.
 * TabelaPreco's Morfar also converts the item list through
 * ItemTabelaPrecoProjection.MorfarCollection, passing empresaReferencia down to every item.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco
{
    public static class TabelaPrecoProjection
    {
        public static TabelaPrecoDto ProjectedAsDto(this TabelaPreco tabelaPreco)
        {
            // After the table-specific fields are set, a further ProjectedAsDto call receives the
            // same table as Entity, and its result is what is returned; the casts give both
            // branches of the conditional the common type TabelaPrecoDto.
            return tabelaPreco.IsNull()
                ? (TabelaPrecoDto) new TabelaPrecoDtoNull()
                : (TabelaPrecoDto) new TabelaPrecoDto
                {
                    //TabelaPrecoDto
                    Descricao = tabelaPreco.Descricao.ToStringEmptyWhenNull(),
                    TipoItensTabelaPreco = tabelaPreco.TipoItensTabelaPreco,
                    PercentualComissao = tabelaPreco.PercentualComissao,
                    TipoOperacao = tabelaPreco.Operacao.ProjectedAsDto()
                }.ProjectedAsDto(tabelaPreco as Entity);
        }

        public static TipoOperacaoDto ProjectedAsDto(this ITipoOperacao tipoOperacao)
        {
            return tipoOperacao.IsNull()
                ? (TipoOperacaoDto) new TipoOperacaoDtoNull()
                : new TipoOperacaoDto
                {
                    Percentual = tipoOperacao.Percentual,
                    Desconto = tipoOperacao.Is<Desconto>(),
                    BaseCalculoTabelaPreco = tipoOperacao.BaseCalculoTabelaPreco,
                };
        }

        public static System.Collections.Generic.IEnumerable<TabelaPrecoDto> ProjectedAsCollectionDto(
            this System.Collections.Generic.IEnumerable<TabelaPreco> tabelasPreco)
        {
            var tabelaPrecos = tabelasPreco.ToListEmptyWhenNull();
            if (tabelaPrecos.Any())
            {
                // ToList runs the projection once, so repeated enumeration of the result does not
                // rebuild the DTOs, unlike the deferred Select used in the item projections.
                var list = tabelaPrecos.Select(ProjectedAsDto).ToList();
                return list;
            }

            return Enumerable.Empty<TabelaPrecoDto>();
        }

        public static ITipoOperacao Morfar(this TipoOperacaoDto tipoOperacaoDto)
        {
            if (HelperObject.Is<TipoOperacaoDtoNull>(tipoOperacaoDto) == false)
            {
                return FluentFactory<TipoOperacaoFactory>.Init()
                    .SetarPercentual(tipoOperacaoDto.Percentual)
                    .SetarDesconto(tipoOperacaoDto.Desconto)
                    .SetarBaseCalculoTabelaPreco(tipoOperacaoDto.BaseCalculoTabelaPreco)
                    .Criar();
            }

            return null;
        }

        /// <summary>
        /// empresaReferencia defaults to null and is handed unchanged to each item's Morfar. When
        /// Itens is null or empty, MorfarCollection returns null, so SetarItens receives null. The
        /// operation type is passed as three flat values rather than through Morfar for
        /// TipoOperacaoDto.
        /// </summary>
        public static TabelaPreco Morfar(this TabelaPrecoDto tabelaPrecoDto, string empresaReferencia = null)
        {
            if (HelperObject.Is<TabelaPrecoDtoNull>(tabelaPrecoDto) == false)
            {
                return FluentFactory<TabelaPrecoFactory>.Init()
                    .SetarDescricao(tabelaPrecoDto.Descricao)
                    .SetarTipoItensTabelaPreco(tabelaPrecoDto.TipoItensTabelaPreco)
                    .SetarPercentualComissao(tabelaPrecoDto.PercentualComissao)
                    .SetarPercentual(tabelaPrecoDto.TipoOperacao.Percentual)
                    .SetarTabelaPrecoDesconto(tabelaPrecoDto.TipoOperacao.Desconto)
                    .SetarBaseCalculo(tabelaPrecoDto.TipoOperacao.BaseCalculoTabelaPreco)
                    .SetarAtivo(tabelaPrecoDto.Ativo)
                    .SetarId(tabelaPrecoDto.Id)
                    .SetarVersao(tabelaPrecoDto.Versao)
                    .SetarItens(tabelaPrecoDto.Itens.MorfarCollection(empresaReferencia))
                    .Criar();
            }

            return null;
        }
    }
}
