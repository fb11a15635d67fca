/*
 * Rebuilds a Parcela from a PagamentoRecebimentoConversao and replays its status history onto it.
 * The entry point feeds the input's fields to a fluent ParcelaFactory, resolving person, payment
 * species, cost centre, plan and account against the cached data in InformacaoPadrao. It then adds
 * boleto data and a history chain that, for each handled situation, starts with a pending entry.
 * Settled and reversed parcels also get a Quitacao from MorfarQuitar, which finds a discount or
 * surcharge by comparing the parcel's settlement value with its value. Any exception during
 * conversion is logged and gives a null result.
 */
using TalriBex.Framework.Errors;
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Entidades;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class ParcelaProjection
    {
        public static Parcela RetornaObjetoParcela(this PagamentoRecebimentoConversao pagamentoRecebimento)
        {
            try
            {
                // The ObjectId is generated from the inclusion timestamp, so its embedded creation
                // time is the inclusion time rather than the conversion time.
                var parcelaFactory = FluentFactory<ParcelaFactory>.Init()
                    .SetarId(ObjectId.GenerateNewId(pagamentoRecebimento.DataHoraInclusao))
                    .SetarAtivo(pagamentoRecebimento.Ativo)
                    .SetarOrdem(pagamentoRecebimento.Ordem)
                    .SetarDescricao(pagamentoRecebimento.Descricao)
                    .SetarDocumento(pagamentoRecebimento.Documento)
                    .SetarPessoa(RetornaPessoa(pagamentoRecebimento.Pessoa))
                    .SetarEmpresa(InformacaoPadrao.EmpresaSelecionada)
                    .SetarVencimento(pagamentoRecebimento.DataVencimento)
                    .SetarValor(pagamentoRecebimento.Valor)
                    .SetarEspeciePagamento(RetornaEspeciePagamento(pagamentoRecebimento.CodigoEspeciePagamento))
                    .SetarCentroCusto(pagamentoRecebimento.CentroCusto.Morfar())
                    .SetarPlanoConta(pagamentoRecebimento.PlanoConta.Morfar())
                    .SetarConta(pagamentoRecebimento.Conta.Morfar())
                    .SetarDataEmissao(pagamentoRecebimento.DataHora)
                    .SetarMulta(pagamentoRecebimento.Multa.Is<MultaNull>()
                        ? null
                        : FluentFactory<MultaFactory>.Init()
                            .SetarDiasCarencia(pagamentoRecebimento.Multa.DiasCarencia)
                            .SetarPercentual(pagamentoRecebimento.Multa.Percentual)
                            .Criar())
                    .SetarJuro(pagamentoRecebimento.Juro.Is<JuroNull>()
                        ? null
                        : FluentFactory<JuroFactory>.Init()
                            .SetarTipo((int)pagamentoRecebimento.Juro.TipoCalculo)
                            .SetarPercentual(pagamentoRecebimento.Juro.Percentual)
                            .SetarDiasCarencia(pagamentoRecebimento.Juro.DiasCarencia)
                            .Criar());

                // Only the Pagar type calls SetarPagamento; every other type leaves the factory at
                // its default before Criar.
                if (pagamentoRecebimento.PagamentoRecebimento == TipoPagamentoRecebimento.Pagar)
                {
                    parcelaFactory.SetarPagamento();
                }

                if (pagamentoRecebimento.ParcelaManual)
                {
                    parcelaFactory.SetarManual();
                }

                // Boleto data and history are applied after creation because they depend on the
                // concrete parcel type and on its first history entry.
                var parcela = parcelaFactory.Criar();

                SetarBoleto(parcela, pagamentoRecebimento.NossoNumero);
                AdicionarHistorico(parcela, pagamentoRecebimento.Historico, pagamentoRecebimento.NomeUsuario, pagamentoRecebimento.DataHora);

                return parcela;
            }
            catch (Exception e)
            {
                // The failure is logged under the PagarReceber key with the exception message and
                // the source record, and the caller gets null instead of an exception.
                ErrorInfo.AdicionarLog<PagamentoRecebimentoConversao>("PagarReceber", e.Message, pagamentoRecebimento);
                return null;
            }
        }

        /// <summary>
        /// Only boleto receivables, manual or not, take a nosso número, and a null or empty number
        /// leaves the parcel unchanged. Both types are handled as ParcelaRecebimentoBoleto, and the
        /// formatted number is generated only after the raw number is set.
        /// </summary>
        private static void SetarBoleto(Parcela parcela, string nossoNumero)
        {
            if (!parcela.Is<ParcelaRecebimentoBoleto>() && !parcela.Is<ParcelaRecebimentoBoletoManual>())
            {
                return;
            }

            if (string.IsNullOrEmpty(nossoNumero))
            {
                return;
            }

            var parcelaRecebimentoBoleto = parcela.To<ParcelaRecebimentoBoleto>();
            parcelaRecebimentoBoleto.SetarNossoNumero(nossoNumero);
            parcelaRecebimentoBoleto.GerarNossoNumeroFormatado();
        }

        /// <summary>
        /// Pending, cancelled, settled and reversed situations each add a chain of history entries;
        /// any other situation adds nothing here.
        /// </summary>
        private static void AdicionarHistorico(Parcela parcela, ParcelaHistorico parcelaHistorico, string nomeUsuario, DateTime dataParcela)
        {
            switch (parcelaHistorico.Situacao)
            {
                case TipoSituacao.Pendentes:
                    SetarHistoricoPendente(parcela, nomeUsuario, dataParcela);
                    break;
                case TipoSituacao.Cancelados:
                    SetarHistoricoCancelado(parcela, nomeUsuario, dataParcela);
                    break;
                case TipoSituacao.Quitados:
                    SetarHistoricoQuitado(parcela, parcelaHistorico, nomeUsuario, dataParcela);
                    break;
                case TipoSituacao.Estornados:
                    SetarHistoricoEstornado(parcela, parcelaHistorico, nomeUsuario, dataParcela);
                    break;
            }
        }

        private static void SetarHistoricoPendente(Parcela parcela, string nomeUsuario, DateTime dataParcela)
        {
            parcela.AdicionarHistorico(CriarHistoricoPendente(parcela, nomeUsuario, dataParcela));
        }

        /// <summary>
        /// The cancellation entry is built from the pending one and shares its date, so both take
        /// the parcel's DataHora, which is also its emission date.
        /// </summary>
        private static void SetarHistoricoCancelado(Parcela parcela, string nomeUsuario, DateTime dataParcela)
        {
            var historicoPendente = CriarHistoricoPendente(parcela, nomeUsuario, dataParcela);
            parcela.AdicionarHistorico(historicoPendente);
            parcela.AdicionarHistorico(CriarHistoricoCancelado(historicoPendente, nomeUsuario));
        }

        /// <summary>
        /// Unlike the reversed case, no settled entry is added here; the Quitacao is applied
        /// through parcela.Quitar instead.
        /// </summary>
        private static void SetarHistoricoQuitado(Parcela parcela, ParcelaHistorico parcelaHistorico, string nomeUsuario, DateTime dataParcela)
        {
            var historicoPendente = CriarHistoricoPendente(parcela, nomeUsuario, dataParcela);
            parcela.AdicionarHistorico(historicoPendente);

            var quitacao = MorfarQuitar(parcela, parcelaHistorico, nomeUsuario);
            parcela.Quitar(quitacao);
        }

        /// <summary>
        /// Builds the pending, settled and reversed chain by hand, each entry built from the
        /// previous one. The reversal is dated on the settlement date, not on the parcel date.
        /// </summary>
        private static void SetarHistoricoEstornado(Parcela parcela, ParcelaHistorico parcelaHistorico, string nomeUsuario, DateTime data)
        {
            var historicoPendente = CriarHistoricoPendente(parcela, nomeUsuario, data);
            parcela.AdicionarHistorico(historicoPendente);
            var quitacao = MorfarQuitar(parcela, parcelaHistorico, nomeUsuario);
            var historicoQuitado = CriarHistoricoQuitado(historicoPendente, quitacao);
            parcela.AdicionarHistorico(historicoQuitado);
            parcela.AdicionarHistorico(CriarHistoricoEstornado(historicoQuitado, nomeUsuario));
        }

        /// <summary>
        /// When the first history entry is a HistoricoAguardando, it is redated to the given date
        /// and becomes the source of the new pending entry; otherwise the pending entry is created
        /// from null. Both entries end up with the same date.
        /// </summary>
        private static HistoricoPendente CriarHistoricoPendente(Parcela parcela, string nomeUsuario, DateTime data)
        {
            var historicoAguardando = parcela.Historico.FirstOrDefault() as HistoricoAguardando;
            historicoAguardando?.SetarData(data);

            var historicoPendente = new HistoricoPendente(historicoAguardando, nomeUsuario);
            historicoPendente.SetarData(data);
            return historicoPendente;
        }

        private static HistoricoCancelado CriarHistoricoCancelado(HistoricoPendente historicoPendente, string nomeUsuario)
        {
            var historicoCancelado = new HistoricoCancelado(historicoPendente, nomeUsuario);
            historicoCancelado.SetarData(historicoPendente.Data);
            return historicoCancelado;
        }

        private static HistoricoQuitado CriarHistoricoQuitado(HistoricoPendente historicoPendente, Quitacao quitacao)
        {
            var historicoQuitado = new HistoricoQuitado(historicoPendente, quitacao);
            historicoQuitado.SetarData(quitacao.Data);
            return historicoQuitado;
        }

        private static HistoricoEstornado CriarHistoricoEstornado(HistoricoQuitado historicoQuitado, string nomeUsuario)
        {
            var historicoEstornado = new HistoricoEstornado(historicoQuitado, nomeUsuario);
            historicoEstornado.SetarData(historicoQuitado.DataQuitacao);
            return historicoEstornado;
        }

        /// <summary>
        /// Discount and surcharge come from the parcel's ValorQuitacao against its Valor. For Valor
        /// 100, a ValorQuitacao of 90 gives a discount of 10, 110 gives a surcharge of 10, and 0 or
        /// exactly 100 gives neither. The Quitacao's own value and the operation's settled value
        /// come from the history's ValorQuitado instead.
        /// </summary>
        private static Quitacao MorfarQuitar(Parcela parcela, ParcelaHistorico parcelaHistorico, string nomeUsuario)
        {
            var desconto = parcela.ValorQuitacao > decimal.Zero && parcela.ValorQuitacao < parcela.Valor
                ? parcela.Valor - parcela.ValorQuitacao
                : decimal.Zero;

            var acrescimo = parcela.ValorQuitacao > decimal.Zero && parcela.ValorQuitacao > parcela.Valor
                ? parcela.ValorQuitacao - parcela.Valor
                : decimal.Zero;

            // The factory's result is cast with as, so a result that is not QuitacaoParcelas
            // becomes null and is returned without the adjustments below.
            var quitacao = FluentFactory<QuitacaoFactory>.Init()
                .AdicionarParcela(parcela)
                .SetarEmpresa(InformacaoPadrao.EmpresaSelecionada)
                .SetarValor(parcelaHistorico.ValorQuitado)
                .SetarTipoOperacao(MorfarTipoOperacao(desconto, acrescimo, parcelaHistorico.Valor, parcelaHistorico.ValorQuitado))
                .SetarEspeciePagamento(RetornaEspeciePagamento(parcelaHistorico.CodigoEspeciePagamento))
                .SetarConta(parcelaHistorico.Conta.Morfar())
                .SetarData(parcelaHistorico.DataQuitacao)
                .SetarNomeUsuario(nomeUsuario)
                .Criar() as QuitacaoParcelas;

            if (quitacao.IsNotNull())
            {
                // The operation value is computed from the settled amount and written back as the
                // operation total, and then the parcel is added to the settled parcels.
                var operacaoValor = quitacao.TipoOperacao.Calcular(parcelaHistorico.ValorQuitado);
                quitacao.TipoOperacao.AjustarTotalValorOperacao(operacaoValor);
                quitacao.ParcelasQuitadas.Add(parcela);
            }

            return quitacao;
        }

        private static TipoOperacao MorfarTipoOperacao(decimal desconto, decimal acrescimo, decimal valorParcela, decimal valorQuitado)
            => FluentFactory<TipoOperacaoFactory>.Init()
                .SetarDesconto(desconto)
                .SetarAcrescimo(acrescimo)
                .SetarTotalParcelas(valorParcela)
                .SetarValorQuitado(valorQuitado)
                .Criar();


        /// <summary>
        /// Ids are compared as strings. The consumer record is checked first, then the selected
        /// company, and any other id is looked up in the cached people, giving null for an empty
        /// entry.
        /// </summary>
        private static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa RetornaPessoa(Model pessoa)
        {
            if (InformacaoPadrao.PessoaConsumidor.Id.ToString() == pessoa.Id)
            {
                return InformacaoPadrao.PessoaConsumidor;
            }

            if (InformacaoPadrao.EmpresaSelecionada.Id.ToString() == pessoa.Id)
            {
                return InformacaoPadrao.EmpresaSelecionada;
            }

            return InformacaoPadrao.Pessoas[pessoa.Id].SingleOrDefault();
        }

        /// <summary>
        /// Looks up the cached species by its numeric code; SingleOrDefault gives null for an empty
        /// entry and throws when the entry holds more than one.
        /// </summary>
        private static EspeciePagamento RetornaEspeciePagamento(int codigoEspeciePagamento)
        {
            return InformacaoPadrao.EspeciesPagamento[codigoEspeciePagamento].SingleOrDefault();
        }
    }
}
