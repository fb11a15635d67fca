/*
 * Converts between the RedePos domain object and RedePosDto in both directions. The DTO side
 * stands for "no value" with a RedePosDtoNull instance, while the domain side uses a plain null
 * reference, so each method maps one convention onto the other. Nested Pessoa and Taxa values go
 * through their own Morfar or ProjectedAsDto extensions.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class RedePosProjection
    {
        public static RedePos Morfar(this RedePosDto redePosDto)
        {
            // A RedePosDtoNull maps to null. Any other DTO is built through the fluent RedePos
            // builder, with Pessoa converted by its Morfar overload with false, and Build called
            // last.
            if (!redePosDto.Is<RedePosDtoNull>())
            {
                return RedePos.Criar().ComPessoa(redePosDto.Pessoa.Morfar(false))
                                      .ComDescricao(redePosDto.Descricao.ToStringEmptyWhenNull())
                                      .ComOperacaoRedePos(redePosDto.OperacaoRedePos)
                                      .ComValor(redePosDto.Valor)
                                      .ComCodigoAutorizacao(redePosDto.CodigoAutorizacao)
                                      .ComCodigoPagamentoNsu(redePosDto.CodigoPagamentoNsu)
                                      .ComTaxa(redePosDto.Taxa.Morfar())
                                      .Build();
            }
            return null;
        }

        public static RedePosDto ProjectedAsDto(this RedePos redePos)
        {
            // A null RedePos becomes a RedePosDtoNull instance, so callers get a DTO object
            // instead of null. Text fields pass through ToStringEmptyWhenNull.
            if (redePos.IsNull())
            {
                return new RedePosDtoNull();
            }
            return new RedePosDto()
            {
                Pessoa = redePos.Pessoa.ProjectedAsDto(),
                Descricao = redePos.Descricao.ToStringEmptyWhenNull(),
                OperacaoRedePos = redePos.OperacaoRedePos,
                Valor = redePos.Valor,
                CodigoAutorizacao = redePos.CodigoAutorizacao.ToStringEmptyWhenNull(),
                CodigoPagamentoNsu = redePos.CodigoPagamentoNsu.ToStringEmptyWhenNull(),
                Taxa = redePos.Taxa.ProjectedAsDto()
            };
        }
    }
}
