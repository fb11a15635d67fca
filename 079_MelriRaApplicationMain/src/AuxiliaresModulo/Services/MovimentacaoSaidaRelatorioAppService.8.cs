/*
 * Builds the data for a sales summary report covering a company's concluded movements in a date
 * range and origin. One specification is composed and then queried twice. The first, asynchronous
 * result feeds two passes that turn payments, card transactions and receivable installments into
 * payment-type lines. The second result feeds per-taxation totals for products and services, plus
 * one gross/net row per non-cancelled fiscal item. All four lists are returned together in one
 * report DTO.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {

        /// <summary>
        /// The date range, origin and the caller's company all narrow the query. The returned lists
        /// are empty rather than null when nothing matches, because they are built from new lists
        /// or through ToListEmptyWhenNull.
        /// </summary>
        public async Task<DadosRelatorioResumoVendasDto> ResumoVendas(DateTime dataInicial, DateTime dataFinal, int origemMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // Filters wrap from the inside out. The company's active movements are narrowed in
            // turn by emission date, origin, operation nature 1, normal emission purpose and
            // concluded status, and last by the consumer-invoice rule.
            var specificationMovimentacao = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorSituacaoConcluido(
                            MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                MovimentacaoSpecification.PorNaturezaOperacao(
                                    MovimentacaoSpecification.PorOrigem(
                                        MovimentacaoSpecification.PorDataEmissao(
                                            EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao), 1))));

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specificationMovimentacao);

            var resumosDeVendas = new List<ResumoVendasDto>();

            foreach (var movimentacao in movimentacoes)
            {
                // Only movements that carry payment items enter this pass.
                if (!movimentacao.IsNot<IMovimentacaoPagamento>())
                {
                    var pagamentos = movimentacao
                            .To<IMovimentacaoPagamento>()
                            .Pagamentos
                            .ToListEmptyWhenNull();

                    // Card payments are left out here, because the next step expands each of them
                    // into one row per transaction.
                    var resumos = pagamentos
                            .Where(x => !(x is IItemPagamentoCartao));

                    resumosDeVendas.AddRange(
                        resumos.Select(p => new ResumoVendasDto
                        {
                            Descricao = p.EspeciePagamento.Descricao,
                            Valor = p.Valor,
                            Data = movimentacao.DataHoraEmissao.Date
                        }).ToListEmptyWhenNull()
                    );

                    //adiciona pagamentos em cartao
                    var parcelasCartao = pagamentos.Where(x => x is IItemPagamentoCartao);

                    // Each card payment yields one row per entry in InformacoesTransacaoRelatorio,
                    // and the amount comes from the transaction rather than the payment. For
                    // example, a card payment with a 30 debit and a 70 credit transaction produces
                    // two rows, described with the payment type plus "Débito" or "Crédito", valued
                    // 30 and 70.
                    resumosDeVendas.AddRange(
                        parcelasCartao.OfType<IItemPagamentoCartao>().SelectMany(parcela => parcela.InformacoesTransacaoRelatorio, (parcela, tef) => new { parcela, tef })
                        .Select(a => new { a, creditoDebito = a.tef.Debito ? "Débito" : "Crédito" })
                                .Select(a => new ResumoVendasDto
                                {
                                    Descricao = $"{a.a.parcela.EspeciePagamento.Descricao} {a.creditoDebito}",
                                    Valor = a.a.tef.Valor,
                                    Data = movimentacao.DataHoraEmissao
                                }));
                }
            }

            //adiciona resumo de recebimentos.
            foreach (var movimentacao in movimentacoes)
            {
                if (!movimentacao.IsNot<IMovimentacaoPagamentoRecebimento>())
                {
                    var movimentacaoPagamento = movimentacao.To<IMovimentacaoPagamento>();

                    // The block runs when the cast gives null or the payment list is empty. A
                    // movement whose payments were already summarized in the first pass is
                    // therefore not counted again through its installments.
                    if (movimentacaoPagamento?.Pagamentos.ToListEmptyWhenNull().Any() != true)
                    {
                        var movimentacaoPagamentoRecebimento = (movimentacao as IMovimentacaoPagamentoRecebimento);

                        // Ordinary installments are added first and fee installments after them,
                        // both mapped the same way, so fee rows appear at the end of each
                        // movement's group.
                        var resumos = movimentacaoPagamentoRecebimento
                                .PagamentoRecebimento
                                .Parcelas
                                .Where(x => !(x is IParcelaRecebimentoTaxa));

                        resumosDeVendas.AddRange(
                            resumos.Select(p => new ResumoVendasDto
                            {
                                Descricao = p.EspeciePagamento.Descricao,
                                Valor = p.Valor,
                                Data = movimentacao.DataHoraEmissao
                            })
                        );

                        var resumosTaxa = movimentacaoPagamentoRecebimento
                                .PagamentoRecebimento
                                .Parcelas
                                .OfType<IParcelaRecebimentoTaxa>();

                        resumosDeVendas.AddRange(
                            resumosTaxa.Select(p => new ResumoVendasDto
                            {
                                Descricao = p.EspeciePagamento.Descricao,
                                Valor = p.Valor,
                                Data = movimentacao.DataHoraEmissao
                            })
                        );
                    }
                }
            }

            // The same specification is run again synchronously, and the result is enumerated once
            // for items and once for the totals loop.
            var movimentacoesSemVendasEmCartao = _movimentacaoRepositoryRead.Find(specificationMovimentacao);

            var itens = movimentacoesSemVendasEmCartao.SelectMany(x => x.Itens);

            // Cancelled items are excluded from both the product and the service totals.
            var produtos = itens.OfType<IItemDocumentoAuxiliarProduto>().Where(item => item.Cancelado == false);

            var servicos = itens.OfType<IItemDocumentoAuxiliarServico>().Where(item => item.Cancelado == false);

            // The key includes the tax situation code, which is not copied to the DTO. Two groups
            // with the same type and rate but different codes therefore give two rows with
            // identical Tributacao and Aliquota, each with its own total.
            var totalProdutosDto = produtos.GroupBy(p =>
                new
                {
                    p.Percentual.SituacaoTributaria.Tipo,
                    p.Aliquota,
                    p.Percentual.SituacaoTributaria.Codigo
                })
                .Select(g => new TotalMovimentadoPorTributacaoItemDto
                {
                    Tributacao = g.Key.Tipo.RetornarDescricaoPeloValor<DescricaoAttribute>(),
                    Aliquota = g.Key.Aliquota,
                    Total = g.Sum(x => x.Total)
                }).ToListEmptyWhenNull();

            // Services are grouped the same way, using the ISS tax situation in place of the
            // product tax situation.
            var totalServicosDto = servicos.GroupBy(s => new
            {
                s.ISS.CstIss.Tipo,
                s.Aliquota,
                s.ISS.CstIss.Codigo,
            })
                .Select(g => new TotalMovimentadoPorTributacaoItemDto
                {
                    Tributacao = g.Key.Tipo.RetornarDescricaoPeloValor<DescricaoAttribute>(),
                    Aliquota = g.Key.Aliquota,
                    Total = g.Sum(x => x.Total),
                }).ToListEmptyWhenNull();

            var totaisRelatorio = new List<ItemRelatorioBaseDto>();

            // No aggregation happens here: each non-cancelled fiscal item adds its own row of
            // gross, net, discount and other-expense totals.
            foreach (var doc in movimentacoesSemVendasEmCartao)
            {
                foreach (var item in doc.Itens.OfType<IItemDocumentoFiscal>().Where(i => i.Cancelado == false))
                {
                    totaisRelatorio.Add(new ItemRelatorioBaseDto
                    {
                        TotalBruto = item.TotalBruto,
                        TotalLiquido = item.TotalLiquido,
                        TotalDesconto = item.TotalDesconto,
                        TotalOutrasDespesas = item.TotalOutrasDespesas
                    });
                }
            }

            return new DadosRelatorioResumoVendasDto
            {
                ResumosVendas = resumosDeVendas,
                Produtos = totalProdutosDto,
                Servicos = totalServicosDto,
                Totais = totaisRelatorio
            };
        }
    }
}
