/*
 * Maps payment transactions between domain and DTO form, for the regular API and for the mobile
 * client. Going outward, a Transacao becomes a TransacaoDto or a lighter TransacaoMobileDto,
 * pulling in its payment, histories and situation through the other methods here and through
 * shared projections. Going inward, the Morfar methods rebuild domain objects through builders.
 * Null domain objects map to placeholder *DtoNull types, and those placeholders map back to null,
 * so the two directions mirror each other.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class TransacaoProjection
    {
        public static TransacaoDto ProjectedAsDto(this Transacao transacao)
        {
            if (transacao.IsNull())
            {
                return new TransacaoDtoNull();
            }

            var transacaoDto = new TransacaoDto
            {
                NumeroPdv = transacao.NumeroPdv,
                Valor = transacao.Valor,
                Situacao = transacao.Situacao.ProjectedAsDto(),
                PagamentoTransacao = transacao.PagamentoTransacao.ProjectedAsDto(),
                Historicos = transacao.Historicos.ProjectedAsCollectionDto(),
                ImpressoComprovante = transacao.ImpressoComprovante.ToListEmptyWhenNull(),
                IsFromAutoatendimento = transacao.IsFromAutoatendimento,
                TipoPagamento = transacao.TipoPagamento.ToStringEmptyWhenNull()
            };

            // The DTO built above is passed, together with the entity, to another ProjectedAsDto
            // overload. The cast requires that call to return a TransacaoDto; otherwise it throws
            // InvalidCastException.
            return (TransacaoDto)transacaoDto.ProjectedAsDto(transacao);
        }

        public static PagamentoTransacaoDto ProjectedAsDto(this PagamentoTransacao pagamentoTransacao)
        {
            if (pagamentoTransacao.IsNull())
            {
                return new PagamentoTransacaoDtoNull();
            }

            // Pessoa goes through ProjectedPessoaHistoricoAsDto and Taxa through its own
            // projection. The card, network and identifier text fields become empty strings when
            // null.
            return new PagamentoTransacaoDto
            {
                Nsu = pagamentoTransacao.Nsu.ToStringEmptyWhenNull(),
                CodigoAutorizacaoTransacao = pagamentoTransacao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                NumeroCartao = pagamentoTransacao.NumeroCartao.ToStringEmptyWhenNull(),
                Rede = pagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                Debito = pagamentoTransacao.Debito,
                Valor = pagamentoTransacao.Valor,
                NumeroParcelas = pagamentoTransacao.NumeroParcelas,
                IsCarteiraDigital = pagamentoTransacao.IsCarteiraDigital,
                Pessoa = pagamentoTransacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Taxa = pagamentoTransacao.Taxa.ProjectedAsDto(),
                EndToEndId = pagamentoTransacao.EndToEndId.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Carries only the number, value, situation, self-service flag and payment type. Payment
        /// details, histories and printed receipts are left out. It finishes through the same
        /// entity-based overload and cast as ProjectedAsDto.
        /// </summary>
        public static TransacaoMobileDto ProjectedAsTransacaoMobileDto(this Transacao transacao)
        {
            if (transacao.IsNull())
            {
                return new TransacaoMobileDtoNull();
            }

            var transacaoDto = new TransacaoMobileDto
            {
                NumeroPdv = transacao.NumeroPdv,
                Valor = transacao.Valor,
                Situacao = transacao.Situacao.ProjectedAsDto(),
                IsFromAutoatendimento = transacao.IsFromAutoatendimento,
                TipoPagamento = transacao.TipoPagamento.ToStringEmptyWhenNull()
            };

            return (TransacaoMobileDto)transacaoDto.ProjectedAsDto(transacao);
        }

        public static IEnumerable<HistoricoTransacaoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoTransacao> historicos)
        {
            var historicosSafe = historicos.ToListEmptyWhenNull();

            if (historicosSafe.Any())
            {
                // Select is deferred, so each history is projected only when the caller enumerates
                // it. A null entry in the list becomes a HistoricoTransacaoDtoNull through the
                // method below.
                return historicosSafe.Select(ProjectedAsDto);
            }

            // With no histories the result is an empty List<HistoricoTransacaoDtoNull>, not a list
            // holding one placeholder. It is accepted as IEnumerable<HistoricoTransacaoDto>
            // because IEnumerable<T> is covariant and the placeholder derives from the DTO.
            return new List<HistoricoTransacaoDtoNull>();
        }

        public static HistoricoTransacaoDto ProjectedAsDto(this HistoricoTransacao historico)
        {
            if (historico.IsNull())
            {
                return new HistoricoTransacaoDtoNull();
            }

            var historicoTransacaoDto = new HistoricoTransacaoDto
            {
                SituacaoTransacao = historico.SituacaoTransacao.ProjectedAsDto(),
                DataHora = historico.DataHora,
                NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                Observacao = historico.Observacao.ToStringEmptyWhenNull()
            };

            return historicoTransacaoDto;
        }

        public static IEnumerable<TransacaoDto> ProjectedAsCollectionDto(this IEnumerable<Transacao> transacoes)
        {
            var transacoesSafe = transacoes.ToListEmptyWhenNull();

            if (transacoesSafe.Any())
            {
                return transacoesSafe.Select(ProjectedAsDto);
            }

            // Follows the same empty-result rule as the history collection: an empty list typed
            // with the placeholder class.
            return new List<TransacaoDtoNull>();
        }

        /// <summary>
        /// The user name comes from the caller, not from the DTO. Only the PDV number, value,
        /// self-service flag, payment type and Id are carried back. Situation, payment, histories
        /// and printed receipts in the DTO are not set on the entity.
        /// </summary>
        public static Transacao Morfar(this TransacaoDto transacaoDto, string nomeUsuario)
        {
            return transacaoDto.Is<TransacaoDtoNull>() ? null : TransacaoFactory.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarNumeroPdv(transacaoDto.NumeroPdv)
                .SetarValor(transacaoDto.Valor)
                .SetarIsFromAutoatendimento(transacaoDto.IsFromAutoatendimento)
                .SetarTipoPagamento(transacaoDto.TipoPagamento)
                .SetarId(transacaoDto.Id)
                .Criar();
        }

        public static PagamentoTransacao Morfar(this ItemPagamentoMobileDto pagamentoTransacao)
        {
            // Unlike the PagamentoTransacaoDto overload, this one has no placeholder check. The
            // mobile QtdParcelas field feeds NumeroParcelas, and the person is rebuilt with
            // isComprador false and passed in as the card administrator.
            return PagamentoTransacao.Criar()
                .ComNsu(pagamentoTransacao.Nsu)
                .ComCodigoAutorizacaoTransacao(pagamentoTransacao.CodigoAutorizacaoTransacao)
                .ComEndToEndId(pagamentoTransacao.CodigoAutorizacaoTransacao)
                .ComNumeroCartao(pagamentoTransacao.NumeroCartao)
                .ComRede(pagamentoTransacao.Rede)
                .ComDebito(pagamentoTransacao.Debito)
                .ComValor(pagamentoTransacao.Valor)
                .ComNumeroParcelas(pagamentoTransacao.QtdParcelas)
                .ComIsCarteiraDigital(pagamentoTransacao.IsCarteiraDigital)
                .ComAdministradoraCartao(pagamentoTransacao.Pessoa.Morfar(isComprador: false))
                .ComTaxa(pagamentoTransacao.Taxa.Morfar())
                .Build();
        }

        public static IEnumerable<PagamentoTransacao> MorfarCollectionPagamentosTransacoes(this IEnumerable<PagamentoTransacaoDto> pagamentosTransacoes)
        {
            // Conversion is deferred, so each DTO is converted when the result is enumerated. A
            // PagamentoTransacaoDtoNull entry yields a null element in the result rather than
            // being skipped.
            return pagamentosTransacoes.ToListEmptyWhenNull().Select(itemPagamento => itemPagamento.Morfar());
        }

        public static PagamentoTransacao Morfar(this PagamentoTransacaoDto pagamentoTransacao)
        {
            // A placeholder DTO maps to null. Any other DTO goes through the same builder chain as
            // the mobile item, but reads NumeroParcelas directly.
            return pagamentoTransacao.Is<PagamentoTransacaoDtoNull>() ? null : PagamentoTransacao.Criar()
                .ComNsu(pagamentoTransacao.Nsu)
                .ComCodigoAutorizacaoTransacao(pagamentoTransacao.CodigoAutorizacaoTransacao)
                .ComEndToEndId(pagamentoTransacao.CodigoAutorizacaoTransacao)
                .ComNumeroCartao(pagamentoTransacao.NumeroCartao)
                .ComRede(pagamentoTransacao.Rede)
                .ComDebito(pagamentoTransacao.Debito)
                .ComValor(pagamentoTransacao.Valor)
                .ComNumeroParcelas(pagamentoTransacao.NumeroParcelas)
                .ComIsCarteiraDigital(pagamentoTransacao.IsCarteiraDigital)
                .ComAdministradoraCartao(pagamentoTransacao.Pessoa.Morfar(isComprador: false))
                .ComTaxa(pagamentoTransacao.Taxa.Morfar())
                .Build();
        }
    }
}
