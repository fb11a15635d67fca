/*
 * Builds the lists behind a SPED Fiscal block file from a set of movements: the people involved,
 * and the card, digital-wallet and boleto sales entries. Each method filters the movements by
 * interface and payment kind, then expands payments or receipt installments into entry objects
 * through extension methods. Each sales method passes its results through ObjetoCopia with a
 * setter that assigns the given cnpjBase. The methods share no state, so they can be called in any
 * order.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.Arquivos.SpedFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.MovimentacoesAgg.EspeciePagamento;
using MelriRa.Infrastructure.Crosscutting.Enum.NotaFiscalBase;
using MelriRa.Infrastructure.Crosscutting.Enum.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Aggregate;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Application.Main.Dto.Entities.Arquivos.SpedFiscal;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {
        /// <summary>
        /// Joins people from three sources into one sequence: concluded entry documents,
        /// digital-wallet transaction details, and POS terminal transactions. Concat does not
        /// remove duplicates across the sources, and the result is returned without ToList.
        /// </summary>
        protected IEnumerable<PessoaHistorico> ObterEntidadesListaRegistros0005Sped(IEnumerable<Movimentacao> movimentacoes)
        {
            // Unlike the document source below, there is no Situacao filter here, so wallet
            // transactions are taken from movements in any situation.
            var listaTransacoesCarteiraDigital = movimentacoes
                .OfType<IMovimentacaoEfetivacao>()
                .SelectMany(m => m.Pagamentos.OfType<ItemPagamentoCarteiraDigital>())
                .SelectMany(carteiraDigital => carteiraDigital.InformacoesTransacao)
                .Select(transacao => (PessoaHistorico)transacao);

            // Pagamentos is read through IMovimentacaoPagamento here but through
            // IMovimentacaoEfetivacao above, so a movement implementing both interfaces can
            // contribute to both lists.
            var listaTransacoesPagamentos = movimentacoes
                .OfType<IMovimentacaoPagamento>()
                .SelectMany(movimentacao => movimentacao.Pagamentos
                    .OfType<ItemPagamentoTerminalPos>()
                    .ToListEmptyWhenNull()
                    .SelectMany(terminalPos => terminalPos.PagamentosTransacoes)
                    .Select(transacao => (PessoaHistorico)transacao));

            // Only this source requires Situacao Concluido, and only movements that are entry
            // document models reach the extension method.
            var lista = movimentacoes
                .Where(m => m.Situacao.Is<Concluido>())
                .OfType<ModeloDocumentoFiscalSpedFiscal<EntradaSpedFiscal>>()
                .EntidadesListaHistoricoRegistro0005Sped()
                .Concat(listaTransacoesCarteiraDigital)
                .Concat(listaTransacoesPagamentos);
            return lista;
        }

        /// <summary>
        /// Produces card sales entries by two paths and returns both in one list.
        /// </summary>
        public IEnumerable<DadosVendasCartao> VendaCartao0500(
            IEnumerable<Movimentacao> movimentacoes,
            string cnpjBase)
        {
            // First path: for each movement with a card payment, keeps installments whose natures
            // include ReferenciaNormal and whose computed situation is Quitado. It builds entries
            // using the TotalLiquido of service and product items, then groups entries from all
            // movements by Referencia. This path has no Concluido filter.
            var listaRegistros0500GroupByReferencia = movimentacoes
                .OfType<IMovimentacaoEfetivacao>()
                .Where(pagamento => EspeciePagamentoCartaoMovimentoHelper
                        .MovimentacaoPossuiPagamentoCartao(pagamento))
                .SelectMany(pagamento => pagamento.PagamentoRecebimento.Parcelas
                    .OfType<ParcelaRecebimentoCartao>()
                    .ToListEmptyWhenNull()
                    .Where(x => x.Naturezas().Contains(EspeciePagamentoCartaoMovimentoHelper.ReferenciaNormal)
                                && x.ApurarSituacao() == Situacao.Quitado)
                    .RegistroVendaCartao0500(EspeciePagamentoCartaoMovimentoHelper.VendasCartaoEnumNaturezaEspeciePagamento,
                                             pagamento.Itens.OfType<IItemDocumentoFiscalServicoSaida>(),
                                             x => x.TotalLiquido,
                                             pagamento.Itens.OfType<IItemDocumentoFiscalProduto>(),
                                             x => x.TotalLiquido))
                .GroupBy(x => x.Referencia);

            // In each Referencia group, the first entry supplies every field except BaseIcms,
            // ValorBruto and ValorIcms, which become the group sums. For example, entries with
            // ValorBruto 100 and 50 under one Referencia give a single entry with 150.
            var listaRegistros0500 = listaRegistros0500GroupByReferencia
                .Select(x => x.First().ObjetoCopia(p => p.BaseIcms = x.Sum(y => y.BaseIcms),
                                                p => p.ValorBruto = x.Sum(y => y.ValorBruto),
                                                p => p.ValorIcms = x.Sum(y => y.ValorIcms),
                                                p => p.CnpjBase = cnpjBase));

            // Second path: only concluded movements are used. Installments need a Pessoa and a
            // Quitado situation, and the extension groups them by Pessoa.Id. The document model,
            // series and number are then set to null on each result, so these entries carry no
            // document reference.
            var listaRegistros0500Pagamento = movimentacoes
                .Where(x => x.Situacao.Is<Concluido>())
                .OfType<IMovimentacaoEfetivacao>()
                .Where(pagamento => EspeciePagamentoCartaoMovimentoHelper
                        .MovimentacaoPossuiPagamentoCartao(pagamento))
                .RegistroVendaCartao0500(pagamento => pagamento.PagamentoRecebimento.Parcelas
                                             .OfType<ParcelaRecebimentoCartao>()
                                             .ToListEmptyWhenNull(),
                                         x => x.Pessoa != null && x.ApurarSituacao() == Situacao.Quitado,
                                         g => new { g.Pessoa.Id },
                                         EspeciePagamentoCartaoMovimentoHelper.VendasCartaoEnumNaturezaEspeciePagamento,
                                         a => a.Itens.OfType<IItemDocumentoFiscalServicoSaida>(),
                                         x => x.TotalLiquido,
                                         a => a.Itens.OfType<IItemDocumentoFiscalProduto>(),
                                         x => x.TotalLiquido)
                .Select(x => x.ObjetoCopia(p => p.ModeloDocumentoFiscal = null,
                                           p => p.SerieModeloDocumentoFiscalSubSerie = null,
                                           p => p.NumeroModeloDocumentoFiscal = null,
                                           p => p.CnpjBase = cnpjBase));

            // The two lists are appended, not merged, so one paid installment can produce both a
            // Referencia entry and a per-person entry. ToList evaluates the whole chain once here.
            var lista = listaRegistros0500
                .Concat(listaRegistros0500Pagamento)
                .ToList();
            return lista;
        }

        /// <summary>
        /// Digital-wallet entries are grouped by Pessoa.Id with species CarteiraDigital.
        /// Installments only need a Pessoa; unlike the card path, there is no Quitado or Concluido
        /// check.
        /// </summary>
        public IEnumerable<DadosVendasCarteiraDigital> VendaCarteiraDigital0460(
            IEnumerable<Movimentacao> movimentacoes,
            string cnpjBase)
        {
            var listaRegistros0460Cartao = movimentacoes
                .OfType<IMovimentacaoEfetivacao>()
                .Where(pagamento => EspeciePagamentoCarteiraDigitalMovimentoHelper
                        .MovimentacaoPossuiPagamentoCarteiraDigital(pagamento))
                .RegistroVendaCarteiraDigital0460(pagamento => pagamento.PagamentoRecebimento.Parcelas
                                                      .OfType<ParcelaRecebimentoCarteiraDigital>()
                                                      .ToListEmptyWhenNull(),
                                                  x => x.Pessoa != null,
                                                  g => new { g.Pessoa.Id },
                                                  EspeciePagamentoEnum.CarteiraDigital,
                                                  a => a.Itens.OfType<IItemDocumentoFiscalServicoSaida>(),
                                                  x => x.TotalLiquido,
                                                  a => a.Itens.OfType<IItemDocumentoFiscalProduto>(),
                                                  x => x.TotalLiquido)
                .Select(x => x.ObjetoCopia(p => p.CnpjBase = cnpjBase))
                .ToList();
            return listaRegistros0460Cartao;
        }

        /// <summary>
        /// Mirrors the first card path for boletos: installments need ReferenciaNormal among their
        /// natures and a Quitado situation. Entries are not grouped afterwards, so each built entry
        /// is kept and stamped with cnpjBase. Species Cobranca is used.
        /// </summary>
        public List<DadosVendasBoleto> VendaBoleto0470(IEnumerable<Movimentacao> movimentacoes, string cnpjBase)
        {
            var listaRegistros0470Cartao = movimentacoes
                .OfType<IMovimentacaoEfetivacao>()
                .Where(pagamento => EspeciePagamentoBoletoMovimentoHelper
                        .MovimentacaoPossuiPagamentoBoleto(pagamento))
                .SelectMany(pagamento => pagamento.PagamentoRecebimento.Parcelas
                    .OfType<ParcelaRecebimentoBoleto>()
                    .ToListEmptyWhenNull()
                    .Where(x => x.Naturezas().Contains(EspeciePagamentoBoletoMovimentoHelper.ReferenciaNormal)
                                && x.ApurarSituacao() == Situacao.Quitado)
                    .RegistroVendaBoleto0470(EspeciePagamentoEnum.Cobranca,
                                             pagamento.Itens.OfType<IItemDocumentoFiscalServicoSaida>(),
                                             x => x.TotalLiquido,
                                             pagamento.Itens.OfType<IItemDocumentoFiscalProduto>(),
                                             x => x.TotalLiquido))
                .Select(x => x.ObjetoCopia(p => p.CnpjBase = cnpjBase))
                .ToList();
            return listaRegistros0470Cartao;
        }

        /// <summary>
        /// Uses the grouping overload with ContaReferencia as the key instead of a person, so
        /// installments without a Pessoa are still included. Quitado is required, but the Naturezas
        /// check used in VendaBoleto0470 is absent and no Concluido filter applies.
        /// </summary>
        public IEnumerable<DadosVendasBoleto> VendaBoleto0455(IEnumerable<Movimentacao> movimentacoes,
            string cnpjBase)
        {
            var listaRegistros0470Cartao = movimentacoes
                .OfType<IMovimentacaoEfetivacao>()
                .Where(pagamento => EspeciePagamentoBoletoMovimentoHelper
                        .MovimentacaoPossuiPagamentoBoleto(pagamento))
                .RegistroVendaBoleto0470(pagamento => pagamento.PagamentoRecebimento.Parcelas
                                             .OfType<ParcelaRecebimentoBoleto>()
                                             .ToListEmptyWhenNull(),
                                         x => x.ApurarSituacao() == Situacao.Quitado,
                                         g => new { g.ContaReferencia },
                                         EspeciePagamentoEnum.Cobranca,
                                         a => a.Itens.OfType<IItemDocumentoFiscalServicoSaida>(),
                                         x => x.TotalLiquido,
                                         a => a.Itens.OfType<IItemDocumentoFiscalProduto>(),
                                         x => x.TotalLiquido)
                .Select(x => x.ObjetoCopia(p => p.CnpjBase = cnpjBase))
                .ToList();
            return listaRegistros0470Cartao;
        }
    }
}
