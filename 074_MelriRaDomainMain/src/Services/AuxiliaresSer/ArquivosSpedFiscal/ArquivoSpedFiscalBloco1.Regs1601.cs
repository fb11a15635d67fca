/*
 * Builds the SPED Fiscal block 1 records 1601 and 1602 by totalling the period's receipts per card
 * operator, acquirer or associated entity taken from each payment's card, wallet or account data.
 * Totals come from three sources: payments on fiscal documents and sales receipts in the movement
 * list held in lEfEyifaWt, installments of effectuation movements, and settled receipts queried
 * through JLVEsW5pST for the parameter date range. Card and digital-wallet totals go into one list
 * that feeds 1601, and boleto totals into a second list that feeds 1602. Queried receipts whose
 * PagamentoRecebimentoId matches an installment already read from a fiscal document are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting.Native;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {
        /// <summary>
        /// Reads the movement list in lEfEyifaWt, so that field must be filled before the call, and
        /// appends the finished records to the 1601 and 1602 block instances reachable through
        /// spedFiscal.Default.RegistroBase.Arquivo.
        /// </summary>
        private void vAWUSynYXC(MelriRa.Infrastructure.Crosscutting.File.IArquivoFactory<MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.ISpedFiscalFactory<MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {

            #region Registros 1601 e 1602

            DateTime dataFinal;

            // Only the final date of the period is used for the cutoff; the time part is dropped
            // before the year is compared.
            dataFinal = parametros.DataFinal;
            dataFinal = dataFinal.Date;

            // Periods that end before 2021 add no 1601 or 1602 records at all. For example, a
            // DataFinal of 31/12/2020 returns here, while 01/01/2021 goes on.
            if (dataFinal.Year < 2021) return;

            // Only fiscal documents and sales receipts are taken, and OfType then keeps those that
            // implement IMovimentacaoPagamento, so their Pagamentos collection can be read.
            var movimentacoesPagamento = lEfEyifaWt.Where(x => x is MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal || x is MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ComprovanteVenda).OfType<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.IMovimentacaoPagamento>();

            // Movements whose payment wrapper or inner payment list is null are removed here, so
            // the selectors below can read x.Pagamentos.Pagamentos without a null check.
            var movimentacoesComPagamentos = movimentacoesPagamento.Where(x => x.Pagamentos != null && x.Pagamentos.Pagamentos != null).ToListEmptyWhenNull();

            var dadosVendasCartao = new List<DadosVendasCartao>();

            // Boleto totals use the same DadosVendasCartao shape as card totals; only the final
            // builder call, BuildReg1602 rather than BuildReg1601, differs.
            var dadosVendasBoleto = new List<DadosVendasCartao>();

            if (movimentacoesComPagamentos.Any())
            {
                // Each of the three calls passes a selector that yields one kind of entity from
                // the card payments: the plan's operator, the acquirer or the associated entity.
                // Payments without a card or without that entity are filtered out first.
                dadosVendasCartao.AddRange(MUOUZ09RHR(movimentacoesComPagamentos, x => x.Pagamentos.Pagamentos.Where(y => y.Cartao != null && y.Cartao.Plano != null).Select(y => y.Cartao.Plano.Operadora)));

                dadosVendasCartao.AddRange(MUOUZ09RHR(movimentacoesComPagamentos, x => x.Pagamentos.Pagamentos.Where(y => y.Cartao != null && y.Cartao.Credenciadora != null).Select(y => y.Cartao.Credenciadora)));

                dadosVendasCartao.AddRange(MUOUZ09RHR(movimentacoesComPagamentos, x => x.Pagamentos.Pagamentos.Where(y => y.Cartao != null && y.Cartao.Associado != null).Select(y => y.Cartao.Associado)));
            }

            // Keeps one entry per Id among the totals gathered so far. Entries added later in the
            // method can repeat an Id, and those are collapsed only by the grouping at the end.
            dadosVendasCartao = new List<DadosVendasCartao>(
                                dadosVendasCartao
                                .DistinctBy(x => x.Id));

            // Effectuation movements carry their installments in MovimentacoesDoPagamento;
            // movements where that list is null are dropped, so SelectMany below never meets a
            // null collection.
            var outrasMovimentacaoPagamentos = lEfEyifaWt
                        .Where(x => x is MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoEfetivacao)
                        .OfType<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoEfetivacao>()
                        .Where(x => x.MovimentacoesDoPagamento != null)
                        .ToListEmptyWhenNull();

            if (outrasMovimentacaoPagamentos.Any())
            {
                //Cartao
                dadosVendasCartao.AddRange(outrasMovimentacaoPagamentos
                                    .SelectMany(x => x.MovimentacoesDoPagamento
                                                        .OfType<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoCartao>())
                                    .Where(x => x.Cartao != null && x.Cartao.Plano != null)
                                    .ToListEmptyWhenNull()
                                    .GroupBy(x => x.Cartao.Plano.Operadora.Id)
                                    .Select(x => new DadosVendasCartao()
                                    {
                                        Id = x.Key,
                                        CnpjOperadora = x.First().Cartao.Plano.Operadora.NumeroDocumento,
                                        ValorTotal = x.Sum(y => y.Valor)
                                    }));

                // Digital-wallet installments are grouped by the acquirer found on their Cartao
                // rather than by a plan operator, and their values are summed in the same way as
                // card installments.
                dadosVendasCartao.AddRange(outrasMovimentacaoPagamentos
                                    .SelectMany(x => x.MovimentacoesDoPagamento
                                                        .OfType<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoCarteiraDigital>())
                                    .Where(x => x.Cartao != null && x.Cartao.Credenciadora != null)
                                    .ToListEmptyWhenNull()
                                    .GroupBy(x => x.Cartao.Credenciadora.Id)
                                    .Select(x => new DadosVendasCartao()
                                    {
                                        Id = x.Key,
                                        CnpjOperadora = x.First().Cartao.Credenciadora.NumeroDocumento,
                                        ValorTotal = x.Sum(y => y.Valor)
                                    }));

                if (outrasMovimentacaoPagamentos
                    .Select(x => x.MovimentacoesDoPagamento
                                    .OfType<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoBoleto>().ToList())
                    .Any())
                {
                    //Boleto
                    var idsContas = outrasMovimentacaoPagamentos.SelectMany(x => x.MovimentacoesDoPagamento.OfType<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoBoleto>()).Select(x => x.ContaId);

                    var contas = this.j45EAUQZQB.GetIn(x => x.Id, idsContas);

                    // Boleto installments need a Conta with an Associado. They are grouped by that
                    // entity's Id, and the total goes to the boleto list, which becomes record
                    // 1602.
                    dadosVendasBoleto.AddRange(outrasMovimentacaoPagamentos
                                        .SelectMany(x => x.MovimentacoesDoPagamento
                                                            .OfType<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimentoBoleto>())
                                        .Where(x => x.Conta != null && x.Conta.Associado != null)
                                        .ToListEmptyWhenNull()
                                        .GroupBy(x => x.Conta.Associado.Id)
                                        .Select(x => new DadosVendasCartao()
                                        {
                                            Id = x.Key,
                                            CnpjOperadora = x.First().Conta.Associado.NumeroDocumento,
                                            ValorTotal = x.Sum(y => y.Valor)
                                        }));
                }
            }

            // Collects every installment of every fiscal document, using an empty sequence when a
            // document has no payments, so the manual-receipt queries below can skip what has
            // already been counted.
            var parcelasMovimentacoes = lEfEyifaWt
                                        .Where(x => x is MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal)
                                        .OfType<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal>()
                                        .SelectMany<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal, MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Parcela>(x => x.Pagamentos != null && x.Pagamentos.Pagamentos != null
                                                        ? x.Pagamentos.Pagamentos
                                                        : Enumerable.Empty<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Parcela>())
                                        .ToListEmptyWhenNull();

            // A HashSet gives constant-time lookups for the exclusion filters applied after each
            // of the three queries.
            var idsParcelasMovimentacoes = new HashSet<MongoDB.Bson.ObjectId>(parcelasMovimentacoes.Select(x => x.Id));

            // Queries active receipts settled by card within DataInicial to DataFinal and in the
            // settled situation. Each specification wraps the previous one. The result is then
            // filtered in memory against the fiscal-document installment Ids.
            var recebimentosCartaoManuais = HelperIEnumerable.ToListEmptyWhenNull(JLVEsW5pST.Find(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacaoCartao(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacao(
                                                        MelriRa.Domain.Core.EntitySpecification<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>.Ativo(),
                                                        parametros.DataInicial, parametros.DataFinal))))
                                                .Where(x => !idsParcelasMovimentacoes.Contains(x.PagamentoRecebimentoId)));

            if (recebimentosCartaoManuais.Any())
            {
                // Totals come from each receipt's Historico entries, not from the receipt itself.
                // Entries need a card with a plan, and their Valor is summed per operator Id.
                dadosVendasCartao.AddRange(recebimentosCartaoManuais
                                    .SelectMany(x => x.Historico)
                                    .Where(x => x.PagamentoNoCartao != null && x.PagamentoNoCartao.Cartao != null && x.PagamentoNoCartao.Cartao.Plano != null)
                                    .GroupBy(x => x.PagamentoNoCartao.Cartao.Plano.Operadora.Id)
                                    .Select(x => new DadosVendasCartao()
                                    {
                                        Id = x.Key,
                                        CnpjOperadora = x.First().PagamentoNoCartao.Cartao.Plano.Operadora.NumeroDocumento,
                                        ValorTotal = x.Sum(y => y.Valor)
                                    })
                                  );
            }

            // Same query as for card receipts but with the digital-wallet settlement
            // specification, and again excluding receipts tied to fiscal-document installments.
            var recebimentosCarteiraDigitalManuais = HelperIEnumerable.ToListEmptyWhenNull(JLVEsW5pST.Find(
                                                                       MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                                                                       MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacaoCarteiraDigital(
                                                                       MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacao(
                                                                       MelriRa.Domain.Core.EntitySpecification<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>.Ativo(),
                                                                       parametros.DataInicial, parametros.DataFinal))))
                                                           .Where(x => !idsParcelasMovimentacoes.Contains(x.PagamentoRecebimentoId)));

            if (recebimentosCarteiraDigitalManuais.Any())
            {
                // Wallet history entries are grouped by the acquirer on PagamentoNoCartao.Cartao,
                // so wallet totals share the card list and end up in 1601.
                dadosVendasCartao.AddRange(
                    recebimentosCarteiraDigitalManuais
                    .SelectMany(x => x.Historico)
                    .Where(x => x.PagamentoNoCartao != null && x.PagamentoNoCartao.Cartao != null && x.PagamentoNoCartao.Cartao.Credenciadora != null)
                    .GroupBy(x => x.PagamentoNoCartao.Cartao.Credenciadora.Id)
                    .Select(x => new DadosVendasCartao()
                    {
                        Id = x.Key,
                        CnpjOperadora = x.First().PagamentoNoCartao.Cartao.Credenciadora.NumeroDocumento,
                        ValorTotal = x.Sum(y => y.Valor)
                    }));
            }

            // Same query shape, using the boleto settlement specification, for receipts settled by
            // boleto in the period.
            var recebimentosBoletoManual = HelperIEnumerable.ToListEmptyWhenNull(JLVEsW5pST.Find(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorSituacaoQuitada(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacaoBoleto(
                                                        MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.ParcelaRecebimentoSpecifications.PorQuitacao(
                                                        MelriRa.Domain.Core.EntitySpecification<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>.Ativo(),
                                                        parametros.DataInicial, parametros.DataFinal))))
                                                .Where(x => !idsParcelasMovimentacoes.Contains(x.PagamentoRecebimentoId)));

            if (recebimentosBoletoManual.Any())
            {
                // For boletos the associated entity is read from PagamentoNoCartao.Boleto, and the
                // totals go to the boleto list for 1602.
                dadosVendasBoleto.AddRange(
                    recebimentosBoletoManual
                    .SelectMany(x => x.Historico)
                    .Where(x => x.PagamentoNoCartao != null && x.PagamentoNoCartao.Boleto != null && x.PagamentoNoCartao.Boleto.Associado != null)
                    .GroupBy(x => x.PagamentoNoCartao.Boleto.Associado.Id)
                    .Select(x => new DadosVendasCartao()
                    {
                        Id = x.Key,
                        CnpjOperadora = x.First().PagamentoNoCartao.Boleto.Associado.NumeroDocumento,
                        ValorTotal = x.Sum(y => y.Valor)
                    }));
            }

            // One 1601 record is written per distinct Id, built from the first entry of each group
            // only; the entries are not summed here. For example, if an operator has 100 from
            // document payments and 50 from manual receipts, the list holds two entries for it and
            // the record is built from the 100 entry.
            dadosVendasCartao.GroupBy(x => x.Id).ForEach(y => spedFiscal.Default.RegistroBase.Arquivo.Bloco1601Instance.Add(y.First().BuildReg1601()));
            // Boleto entries follow the same rule: one 1602 record per associated entity Id, taken
            // from its first entry in the list.
            dadosVendasBoleto.GroupBy(x => x.Id).ForEach(y => spedFiscal.Default.RegistroBase.Arquivo.Bloco1602Instance.Add(y.First().BuildReg1602()));

            #endregion
        }
    }
}
