/*
 * Builds the receivable for a mobile order. It splits ValorTotal into installments, either one per
 * installment already attached to the order or a count taken from the payment method, and gives
 * each a due date, account, cost centre, chart-of-accounts entry and the client's interest and
 * fine settings. Any rounding remainder is then moved onto one installment before the list is
 * wrapped in a payment/receipt. On the generated path, ObterPrimeiraDataVencimento sets a starting
 * date and ObterDataVencimentoParcela is called once per installment, each call starting from the
 * date the previous call returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public partial class PedidoMobile
    {
        private IPagamentoRecebimento ObterPagamentoRecebimento()
        {
            var parcelas = new List<Parcela>();

            var formaPagamento = FormaPagamentoRepositoryRead.GetById(FormaPagamentoId);

            // When no payment method is found, the order is generated as a single installment.
            var quantidadeParcelas = formaPagamento != null ? formaPagamento.QuantidadeParcelas : 1;

            var contaCliente = ContaRepositoryRead.GetById(ClienteId);

            // The cost centre and chart-of-accounts entry are read once per company and shared by
            // every installment built below.
            var centroCustoSaida = ConfiguracaoRepositoryRead.ObterConfiguracao<CentroCustoSaidaPadrao, CentroCusto>(Empresa.Id.ToString());

            var planoContaSaida = ConfiguracaoRepositoryRead.ObterConfiguracao<PlanoContaSaidaPadrao, PlanoConta>(Empresa.Id.ToString());

            var formaPagamentoDto = formaPagamento.ProjectedAs<FormaPagamentoDto>();

            // Installments supplied with the order take precedence: each keeps its own account,
            // due date and default entry account, and only its amount is recomputed here.
            if (Parcelas != null && Parcelas.Any())
            {
                for (var i = 0; i < Parcelas.Count(); i++)
                {
                    var parcela = Parcelas.ElementAt(i);

                    // Math.Round on a decimal rounds to whole units, with ties going to the even
                    // number, so cents are dropped here and restored by the remainder step below;
                    // e.g. 100 over 3 installments gives 33 each.
                    decimal valorParcela = Math.Round(ValorTotal / Parcelas.Count());

                    var contaParcela = ContaRepositoryRead.GetById(parcela.ContaId);

                    // Missing client financial settings fall back to their defaults through
                    // GetValueOrDefault, and the fine reuses the interest's QuantidadeTipo.
                    parcelas.Add(FluentFactory<ParcelaFactory>.Init()
                            .SetSequencia(i + 1)
                            .SetObservacao("Gerado pelo sistema.")
                            .SetCentroCusto(centroCustoSaida)
                            .SetConta(contaParcela)
                            .SetContaInicial(ObterContaPadraoEntrada(parcela.ContaPadraoEntradaMobileGuid))
                            .SetDataEmissao(DataEmissao)
                            .SetDataPrimeiroVencimento(parcela.DataVencimento)
                            .SetPlanoConta(planoContaSaida)
                            .SetDocumento(Numero)
                            .SetEmpresa(Empresa)
                            .SetDiaVencimento(DiaVencimento)
                            .SetValorSaldoInicial(valorParcela)
                            .SetJuro(FluentFactory<JuroFactory>.Init()
                                .SetQuantidadeTipo(Cliente.Financeiro.QuantidadeTipo.GetValueOrDefault())
                                .SetValor(Cliente.Financeiro.ValorJuro.GetValueOrDefault())
                                .SetValorTipo(Cliente.Financeiro.ValorTipoJuro.GetValueOrDefault())
                                .Build())
                            .SetMulta(FluentFactory<MultaFactory>.Init()
                                .SetValor(Cliente.Financeiro.ValorMulta.GetValueOrDefault())
                                .SetQuantidadeTipo(Cliente.Financeiro.QuantidadeTipo.GetValueOrDefault())
                                .Build())
                            .Build());
                }
            }
            else
            {
                // Only the generated path needs a starting date; supplied installments already
                // carry their own.
                var vencimento = ObterPrimeiraDataVencimento(formaPagamentoDto);

                for (var i = 0; i < quantidadeParcelas; i++)
                {
                    decimal valorParcela = Math.Round(ValorTotal / quantidadeParcelas);

                    // Reassigning vencimento chains the dates, so each installment is computed
                    // from the previous installment's due date rather than from the starting date.
                    vencimento = ObterDataVencimentoParcela(vencimento, i + 1, formaPagamento);

                    parcelas.Add(FluentFactory<ParcelaFactory>.Init()
                        .SetSequencia(i + 1)
                        .SetObservacao("Gerado pelo sistema.")
                        .SetCentroCusto(centroCustoSaida)
                        .SetConta(contaCliente)
                        .SetContaInicial(ObterContaPadraoEntrada(ContaPadraoEntradaMobileGuid))
                        .SetDataEmissao(DataEmissao)
                        .SetDataPrimeiroVencimento(vencimento)
                        .SetPlanoConta(planoContaSaida)
                        .SetDocumento(Numero)
                        .SetEmpresa(Empresa)
                        .SetDiaVencimento(DiaVencimento)
                        .SetValorSaldoInicial(valorParcela)
                        .SetJuro(FluentFactory<JuroFactory>.Init()
                            .SetQuantidadeTipo(Cliente.Financeiro.QuantidadeTipo.GetValueOrDefault())
                            .SetValor(Cliente.Financeiro.ValorJuro.GetValueOrDefault())
                            .SetValorTipo(Cliente.Financeiro.ValorTipoJuro.GetValueOrDefault())
                            .Build())
                        .SetMulta(FluentFactory<MultaFactory>.Init()
                            .SetValor(Cliente.Financeiro.ValorMulta.GetValueOrDefault())
                            .SetQuantidadeTipo(Cliente.Financeiro.QuantidadeTipo.GetValueOrDefault())
                            .Build())
                        .Build());
                }
            }

            // The remainder is the rounding loss or gain; 100 over 3 installments gives 33+33+33,
            // so the remainder is 1.
            var diferenca = ValorTotal - parcelas.Sum(x => x.Valor);

            // A positive remainder goes to the last installment (33, 33, 34). A zero or negative
            // one goes to the first: 200 over 3 rounds to 67 each, for a total of 201, so the
            // first becomes 66.
            if (diferenca > 0)
            {
                var ultimaParcela = parcelas.LastOrDefault();

                // The correction is written to the installment's most recent Historico entry, not
                // set on the installment directly.
                ultimaParcela.Historico.LastOrDefault().Valor = ultimaParcela.Valor + diferenca;
            }
            else
            {
                var primeiraParcela = parcelas.FirstOrDefault();

                primeiraParcela.Historico.LastOrDefault().Valor = primeiraParcela.Valor + diferenca;
            }

            return (IPagamentoRecebimento)FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(parcelas)
                .Build();
        }

        /// <summary>
        /// Takes the projected payment method as an object and casts it to FormaPagamentoDto.
        /// Checks run in this order: a non-empty Intervalo wins, then a fixed start month and day,
        /// then the current moment.
        /// </summary>
        private static DateTime ObterPrimeiraDataVencimento(object formaPagamento)
        {
            if (formaPagamento != null && ((FormaPagamentoDto)formaPagamento).Intervalo.Any())
                return DateTime.Today.AddDays(((FormaPagamentoDto)formaPagamento).Intervalo.FirstOrDefault());

            // DateTime.Now keeps the time of day, unlike the DateTime.Today used in the interval
            // branch.
            if (formaPagamento == null || !((FormaPagamentoDto)formaPagamento).UtilizarDataInicialPagamento)
                return DateTime.Now;

            var dataAtual = DateTime.Now;

            var ano = dataAtual.Year;

            // A start month already past this year rolls to next year. In the same month the
            // current year is kept, even if the day has passed; e.g. in November with month 3, the
            // date is March of next year.
            if (dataAtual.Month > ((FormaPagamentoDto)formaPagamento).MesInicialPagamento)
                ano++;

            return new DateTime(ano, ((FormaPagamentoDto)formaPagamento).MesInicialPagamento, ((FormaPagamentoDto)formaPagamento).DiaInicialPagamento);
        }

        /// <summary>
        /// Returns the due date of installment number parcela, counting from 1. Dynamic-interval
        /// methods are measured from today. All other methods add days to the date passed in and
        /// then, if the order has a DiaVencimento, pin the result to that day of the month.
        /// </summary>
        private DateTime ObterDataVencimentoParcela(DateTime vencimento, int parcela, FormaPagamento formaPagamento)
        {
            if (HelperObject.Is<DiasDinamicosReferenciaPrimeiraParcela>(formaPagamento) &&
                HelperObject.To<DiasDinamicosReferenciaPrimeiraParcela>(formaPagamento).Intervalo.Any())
            {
                // The first date already came from the first interval, so it is only moved to the
                // next business day when the client asks for that.
                if (parcela == 1)
                    return Cliente.Financeiro.ProrrogarVencimentoDiaUtil.GetValueOrDefault() ? ObterProximoDiaUtil(vencimento) : vencimento;

                // Later installments count from today, with Intervalo indexed by installment
                // number minus one; with [30, 60, 90], installment 3 falls today plus 90 days.
                var diasDinamicos = HelperObject.To<DiasDinamicosReferenciaPrimeiraParcela>(formaPagamento).Intervalo.ElementAt(parcela - 1);

                var hoje = DateTime.Today;

                return Cliente.Financeiro.ProrrogarVencimentoDiaUtil.GetValueOrDefault()
                    ? ObterProximoDiaUtil(hoje.AddDays(diasDinamicos))
                    : hoje.AddDays(diasDinamicos);
            }

            // parcela 1 o vencimento é igual com dias do que ta parametrizado
            var diasIntervalo = formaPagamento != null ? formaPagamento.IntervaloDias : 30;

            // When these conversions yield null, the first installment gets no extra days and the
            // month step below still applies.
            var diasFormaPagamento = HelperObject.To<DiasReferenciaPrimeiraParcela>(formaPagamento);

            var diasPrimeiraParcela = diasFormaPagamento != null ? diasFormaPagamento.Dias : 0;

            var mesFormaPagamento = HelperObject.To<MesReferenciaPrimeiraParcela>(formaPagamento);

            var mesReferencia = mesFormaPagamento != null ? mesFormaPagamento.Mes : 0;

            // The first installment uses the method's first-installment days; later ones add the
            // interval, which is 30 when there is no method.
            vencimento = vencimento.AddDays(parcela == 1 ? diasPrimeiraParcela : diasIntervalo);

            // With no fixed day of the month, the day-based date is returned as is.
            if (DiaVencimento.GetValueOrDefault() == 0)
                return vencimento;

            // Adiciona um mês somente
            if (parcela == 1 && mesReferencia == 0)
                vencimento = vencimento.AddMonths(1);

            // Se o dia for maior que o número de dias do mês selecionado
            // altera para o maior dia do mês
            if (DiaVencimento.GetValueOrDefault() > DateTime.DaysInMonth(vencimento.Year, vencimento.Month))
            {
                // A fixed day that the month lacks is clamped to the month's last day; day 31 in a
                // 30-day month becomes the 30th.
                vencimento = new DateTime(vencimento.Year, vencimento.Month, DateTime.DaysInMonth(vencimento.Year, vencimento.Month));
            }
            else
            {
                // Example with day 10, a 30-day interval and start January 20: installment 1 moves
                // a month to February 20, then becomes February 10. Installment 2 is February 10
                // plus 30 days, March 12, which becomes March 10.
                vencimento = new DateTime(vencimento.Year, vencimento.Month, DiaVencimento.GetValueOrDefault());
            }

            return vencimento;
        }
    }
}
