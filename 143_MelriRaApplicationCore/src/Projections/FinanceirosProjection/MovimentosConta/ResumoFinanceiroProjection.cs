/*
 * Builds financial summary DTOs from three sources: fiscal documents, installment settlements, and
 * manual account movements. Each public extension method returns an empty ResumoFinanceiroDto when
 * its input is empty. Otherwise it fills the DTO with totals and a flat list of
 * ResumoFinanceiroItemDto rows, each row tagged by a Tipo label. For fiscal documents, the same
 * per-item aggregation is run for the whole set and again for each subset (one nature of
 * operation, or one document type), through ObterResumoFinanceiroDetalhe. The installment rows
 * come from ObterResumoFinanceiroItemLista.
 */
namespace MelriRa.Application.Core.Projections.FinanceirosProjection.MovimentosConta
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Stateless extension methods. Every grouping is computed from the arguments, so calls can be
    /// made in any order.
    /// </summary>
    public static class ResumoFinanceiroProjection
    {
        /// <summary>
        /// Produces overall fiscal totals, plus two breakdowns: by nature of operation (only for
        /// NotaFiscal documents) and by document type. Both breakdowns use the same per-subset
        /// aggregation as the overall totals.
        /// </summary>
        public static ResumoFinanceiroDto ProjectedMovimentacoesAsResumoFinanceiroDto(this IEnumerable<DocumentoFiscal> movimentacoes)
        {
            var resumoFinanceiroDto = new ResumoFinanceiroDto();
            // Returns a DTO with nothing set, so callers get no Naturezas, Origens or Itens lists
            // rather than empty ones.
            if (!movimentacoes.Any())
            {
                return resumoFinanceiroDto;
            }

            // Only NotaFiscal documents carry a nature of operation here, so other document types
            // are left out of the Natureza breakdown but still count toward Origem and the totals.
            var notasFiscais = movimentacoes.OfType<NotaFiscal>().ToListEmptyWhenNull();
            // Takes one NaturezaOperacao instance per Codigo, so two natures sharing a code but
            // with different descriptions are shown under the description of the first one met.
            var naturezas = notasFiscais.GroupBy(x => x.NaturezaOperacao.Codigo).Select(x => x.FirstOrDefault().NaturezaOperacao).ToList();

            var resumosFinanceirosDetalhes = new List<ResumoFinanceiroDetalheDto>();
            foreach (var natureza in naturezas)
            {
                // The subset is matched by Codigo again, so every note with that code feeds this
                // single detail row.
                var resumoFinanceiroDetalhe = ObterResumoFinanceiroDetalhe(notasFiscais.Where(x => x.NaturezaOperacao.Codigo == natureza.Codigo).ToListEmptyWhenNull());
                resumoFinanceiroDetalhe.Tipo = "Natureza";
                resumoFinanceiroDetalhe.Descricao = natureza.Descricao;

                // Rows whose financial total is zero or negative are dropped, though their items
                // may still have non-zero Frete, Desconto or other values.
                if (resumoFinanceiroDetalhe.Total > 0)
                {
                    resumosFinanceirosDetalhes.Add(resumoFinanceiroDetalhe);
                }
            }

            // Each distinct document Tipo gets its own Origem row, built from every document of
            // that type, NotaFiscal or not.
            var tipos = movimentacoes.Select(item => item.Tipo).Distinct().ToList();
            var resumosOrigensDetalhes = new List<ResumoFinanceiroDetalheDto>();
            foreach (var tipo in tipos)
            {
                var resumoFinanceiroDetalhe = ObterResumoFinanceiroDetalhe(movimentacoes.Where(x => x.Tipo == tipo).ToListEmptyWhenNull());
                resumoFinanceiroDetalhe.Tipo = "Origem";
                // The row text is the enum's short description returned by HelperEnum, not the
                // enum name.
                resumoFinanceiroDetalhe.Descricao = HelperEnum.RetornarDescricaoCurta(tipo);

                if (resumoFinanceiroDetalhe.Total > 0)
                {
                    resumosOrigensDetalhes.Add(resumoFinanceiroDetalhe);
                }
            }

            // The headline Total is the documents' own TotalFinanceiro, not a sum of the
            // item-level fields computed below.
            resumoFinanceiroDto.Total = movimentacoes.Sum(movimentacao => movimentacao.TotalFinanceiro);
            // Each component is rounded to two decimals per document and only then summed across
            // documents. With 0.004 of freight on each of three documents, the result is 0.00,
            // where rounding the overall sum would give 0.01.
            resumoFinanceiroDto.Frete = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro && !item.Cancelado)).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Frete).ArredondarParaDuasCasasDecimais());
            // Unlike Frete and Seguro, Outras, Desconto, Produto and Servico do not test
            // Cancelado, so cancelled items that count toward both totals are included.
            resumoFinanceiroDto.Outras = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => item.CompoeTotalNota && item.CompoeTotalFinanceiro).Sum(x => x.TotalOutrasDespesas).ArredondarParaDuasCasasDecimais());
            resumoFinanceiroDto.Desconto = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro)).Sum(x => x.TotalDesconto).ArredondarParaDuasCasasDecimais());
            resumoFinanceiroDto.Seguro = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro && !item.Cancelado)).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Seguro).ArredondarParaDuasCasasDecimais());
            resumoFinanceiroDto.Produto = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro)).OfType<IItemProduto>().Sum(x => x.TotalBruto).ArredondarParaDuasCasasDecimais());
            resumoFinanceiroDto.Servico = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => item.CompoeTotalNota && item.CompoeTotalFinanceiro).OfType<IItemServico>().Sum(x => x.TotalBruto).ArredondarParaDuasCasasDecimais());
            // IPI requires only CompoeTotalFinanceiro and a non-cancelled item, and counts only
            // IPI objects that implement IValor.
            resumoFinanceiroDto.Ipi = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (!item.Cancelado && item.CompoeTotalFinanceiro)).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.IPI).OfType<IValor>().Sum(x => x.Valor).ArredondarParaDuasCasasDecimais());
            // The installment rows are computed over all documents, independently of the Natureza
            // and Origem breakdowns.
            resumoFinanceiroDto.Itens = ObterResumoFinanceiroItemLista(movimentacoes);
            resumoFinanceiroDto.Origens = resumosOrigensDetalhes;
            resumoFinanceiroDto.Naturezas = resumosFinanceirosDetalhes;

            return resumoFinanceiroDto;
        }

        /// <summary>
        /// Applies the same filters and per-document rounding as the overall totals to one subset
        /// of documents. This lets a Natureza or Origem row be compared field by field with the
        /// summary.
        /// </summary>
        private static ResumoFinanceiroDetalheDto ObterResumoFinanceiroDetalhe(IEnumerable<DocumentoFiscal> movimentacoes)
            => new ResumoFinanceiroDetalheDto
            {
                Total = movimentacoes.Sum(movimentacao => movimentacao.TotalFinanceiro),
                Frete = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro && !item.Cancelado)).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Frete).ArredondarParaDuasCasasDecimais()),
                Outras = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => item.CompoeTotalNota && item.CompoeTotalFinanceiro).Sum(x => x.TotalOutrasDespesas).ArredondarParaDuasCasasDecimais()),
                Desconto = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro)).Sum(x => x.TotalDesconto).ArredondarParaDuasCasasDecimais()),
                Seguro = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro && !item.Cancelado)).OfType<IItemDocumentoAuxiliar>().Sum(x => x.Seguro).ArredondarParaDuasCasasDecimais()),
                Produto = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (item.CompoeTotalNota && item.CompoeTotalFinanceiro)).OfType<IItemProduto>().Sum(x => x.TotalBruto).ArredondarParaDuasCasasDecimais()),
                Servico = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => item.CompoeTotalNota && item.CompoeTotalFinanceiro).OfType<IItemServico>().Sum(x => x.TotalBruto).ArredondarParaDuasCasasDecimais()),
                Ipi = movimentacoes.Sum(movimentacao => movimentacao.Itens.Where(item => (!item.Cancelado && item.CompoeTotalFinanceiro)).OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.IPI).OfType<IValor>().Sum(x => x.Valor).ArredondarParaDuasCasasDecimais()),
                Itens = ObterResumoFinanceiroItemLista(movimentacoes)
            };

        /// <summary>
        /// Summarises the installments of the given documents as labelled rows, always in the same
        /// order: payment form, species, account, chart of accounts, cost centre.
        /// </summary>
        private static IEnumerable<ResumoFinanceiroItemDto> ObterResumoFinanceiroItemLista(IEnumerable<DocumentoFiscal> movimentacoes)
        {
            // With no documents there are no rows at all, including no payment form rows.
            if (movimentacoes.IsEmpty())
            {
                return Enumerable.Empty<ResumoFinanceiroItemDto>();
            }

            // Installments from every document are pooled, so the species, account, plan and cost
            // centre groups span documents.
            var parcelas = movimentacoes.SelectMany(movimentacao => movimentacao.PagamentoRecebimento.Parcelas).ToListEmptyWhenNull();
            // An installment counts as À Vista when its due date and inclusion date fall on the
            // same calendar day. Time of day is ignored.
            var resumoFormaPagamentoVista = new ResumoFinanceiroItemDto { Tipo = "Forma de Pagamento", Descricao = "À Vista", Total = parcelas.Where(item => item.Vencimento.Date == item.DataInclusao.Date).Sum(item => item.Valor) };
            // The two payment form rows are always added, even when their totals are zero.
            // Together they split every installment, so their totals add up to the sum of all
            // installment values.
            var resumoFormaPagamentoPrazo = new ResumoFinanceiroItemDto { Tipo = "Forma de Pagamento", Descricao = "A Prazo", Total = parcelas.Where(item => item.DataInclusao.Date != item.Vencimento.Date).Sum(item => item.Valor) };

            var itens = new List<ResumoFinanceiroItemDto> { resumoFormaPagamentoVista, resumoFormaPagamentoPrazo };

            // Groups on both code and description, so one code stored with two descriptions yields
            // two rows. Each installment lands in exactly one species group, and likewise for
            // accounts, plans and centres below. For installments of 100 in cash and 50 by card on
            // the same account, the species rows are 100 and 50 and the account row is 150.
            var resumoFinanceiroItensEspecies = parcelas.GroupBy(x => new { x.EspeciePagamento.Codigo, x.EspeciePagamento.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Espécies", Descricao = g.Key.Descricao, Total = g.Sum(e => e.Valor) }).ToList();
            if (resumoFinanceiroItensEspecies.Count > 0) { itens.AddRange(resumoFinanceiroItensEspecies); }

            // Accounts are keyed by Id and Descricao, giving one row per distinct pair.
            var resumoFinanceiroItensConta = parcelas.GroupBy(x => new { x.Conta.Id, x.Conta.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Contas", Descricao = g.Key.Descricao, Total = g.Sum(e => e.Valor) }).ToList();
            if (resumoFinanceiroItensConta.Count > 0) { itens.AddRange(resumoFinanceiroItensConta); }

            var resumoFinanceiroItensPlanoConta = parcelas.GroupBy(x => new { x.PlanoConta.Id, x.PlanoConta.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Plano de Contas", Descricao = g.Key.Descricao, Total = g.Sum(e => e.Valor) }).ToList();
            if (resumoFinanceiroItensPlanoConta.Count > 0) { itens.AddRange(resumoFinanceiroItensPlanoConta); }

            var resumoFinanceiroItensCentroCusto = parcelas.GroupBy(x => new { x.CentroCusto.Id, x.CentroCusto.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Centro de Custos", Descricao = g.Key.Descricao, Total = g.Sum(e => e.Valor) }).ToList();
            if (resumoFinanceiroItensCentroCusto.Count > 0) { itens.AddRange(resumoFinanceiroItensCentroCusto); }

            // The returned list uses Valor, the installment face value. The installment-only
            // summary uses ValorQuitacao instead.
            return itens;
        }

        /// <summary>
        /// Summarises settled installments by species, account, plan and cost centre, using
        /// ValorQuitacao, plus discount, interest and fine totals. It sets no payment form rows and
        /// no fiscal components such as Frete or Ipi.
        /// </summary>
        public static ResumoFinanceiroDto ProjectedPagamentosRecebimentosAsResumoFinanceiroDto(this IEnumerable<Parcela> pagamentosERecebimentos)
        {
            var resumoFinanceiroDto = new ResumoFinanceiroDto();
            if (!pagamentosERecebimentos.Any())
            {
                return resumoFinanceiroDto;
            }

            var resumoFinanceiroItens = new List<ResumoFinanceiroItemDto>();
            // Grouping here mirrors ObterResumoFinanceiroItemLista, but sums the settled amount
            // instead of the face value.
            var resumoFinanceiroItensEspecies = pagamentosERecebimentos.GroupBy(x => new { x.EspeciePagamento.Codigo, x.EspeciePagamento.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Espécies", Descricao = g.Key.Descricao, Total = g.Sum(e => e.ValorQuitacao) }).ToList();
            if (resumoFinanceiroItensEspecies.Count > 0) { resumoFinanceiroItens.AddRange(resumoFinanceiroItensEspecies); }

            var resumoFinanceiroItensConta = pagamentosERecebimentos.GroupBy(x => new { x.Conta.Id, x.Conta.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Contas", Descricao = g.Key.Descricao, Total = g.Sum(e => e.ValorQuitacao) }).ToList();
            if (resumoFinanceiroItensConta.Count > 0) { resumoFinanceiroItens.AddRange(resumoFinanceiroItensConta); }

            var resumoFinanceiroItensPlanoConta = pagamentosERecebimentos.GroupBy(x => new { x.PlanoConta.Id, x.PlanoConta.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Plano de Contas", Descricao = g.Key.Descricao, Total = g.Sum(e => e.ValorQuitacao) }).ToList();
            if (resumoFinanceiroItensPlanoConta.Count > 0) { resumoFinanceiroItens.AddRange(resumoFinanceiroItensPlanoConta); }

            var resumoFinanceiroItensCentroCusto = pagamentosERecebimentos.GroupBy(x => new { x.CentroCusto.Id, x.CentroCusto.Descricao }).Select(g => new ResumoFinanceiroItemDto { Tipo = "Centro de Custos", Descricao = g.Key.Descricao, Total = g.Sum(e => e.ValorQuitacao) }).ToList();
            if (resumoFinanceiroItensCentroCusto.Count > 0) { resumoFinanceiroItens.AddRange(resumoFinanceiroItensCentroCusto); }

            // Discount is summed over every installment, whether payment or receipt.
            resumoFinanceiroDto.Desconto = pagamentosERecebimentos.Sum(l => l.Desconto);

            // Interest and fine exist only on receipt installments, so for a set of payments alone
            // Juro and Multa are zero.
            var parcelasRecebimentos = pagamentosERecebimentos.OfType<ParcelaRecebimento>().ToListEmptyWhenNull();
            resumoFinanceiroDto.Juro = parcelasRecebimentos.Sum(l => l.ValorJuro);
            resumoFinanceiroDto.Multa = parcelasRecebimentos.Sum(l => l.ValorMulta);

            // Total is the settled amount, so it matches the sum of each Tipo's rows, for example
            // the species rows.
            resumoFinanceiroDto.Total = pagamentosERecebimentos.Sum(l => l.ValorQuitacao);
            resumoFinanceiroDto.Itens = resumoFinanceiroItens;

            return resumoFinanceiroDto;
        }

        /// <summary>
        /// Summarises manual account movements per account, with nested breakdowns by
        /// chart-of-accounts code and cost-centre code. Credits count positive, and debits are
        /// reported as negative values. The reference lists are used only to look up descriptions
        /// and may be null.
        /// </summary>
        public static ResumoFinanceiroDto ProjectedLancamentosManuaisAsResumoFinanceiroDto(this IEnumerable<MovimentoConta> movimentosConta, IEnumerable<Conta> contas, IEnumerable<PlanoConta> planosConta, IEnumerable<CentroCusto> centrosCusto)
        {
            var resumoFinanceiroDto = new ResumoFinanceiroDto();
            if (!movimentosConta.Any())
            {
                return resumoFinanceiroDto;
            }

            // Movements are grouped by ContaReferencia and matched to a Conta by Id. If contas is
            // null or has no match, the description is null.
            var mvConta = movimentosConta.GroupBy(e => e.ContaReferencia).Select(g => new
            {
                g,
                descricaoConta = contas?.FirstOrDefault(x => x.Id.Equals(g.Key))?.Descricao
            });

            // For an account with credits of 300 and debits of 120, Credito is 300, Debito is -120
            // and Total is 180. Plan and cost-centre rows nest under their account using the same
            // sign rule. A plan description is found through the first plan whose CodigosUnico
            // contains the code, then Obter on that code, and stays null if nothing matches. A
            // cost-centre description is passed through ToStringEmptyWhenNull. Movements whose
            // CreditoDebito is neither Credito nor Debito add nothing.
            var resumoFinanceiroItensConta = mvConta.Select(c => new ResumoFinanceiroItemDto
            {
                Tipo = "Contas",
                Descricao = c.descricaoConta,
                Credito = c.g.Select(x => x.CreditoDebito).OfType<Credito>().ToListEmptyWhenNull().Sum(item => item.Valor),
                Debito = c.g.Select(x => x.CreditoDebito).OfType<Debito>().ToListEmptyWhenNull().Sum(item => item.Valor) * -1,
                Total = c.g.Select(x => x.CreditoDebito).OfType<Credito>().ToListEmptyWhenNull().Sum(item => item.Valor) - c.g.Select(x => x.CreditoDebito).OfType<Debito>().ToListEmptyWhenNull().Sum(item => item.Valor),
                PlanosDeConta = c.g.GroupBy(e => e.PlanoContaCodigo)
                        .Select(g => new
                        {
                            descricaoPlanoConta = planosConta?.FirstOrDefault(x => x.CodigosUnico.Contains(g.Key))?.Obter(g.Key)?.Descricao,
                            g,
                            creditoPlanoConta = g.Select(x => x.CreditoDebito).OfType<Credito>().ToListEmptyWhenNull().Sum(item => item.Valor),
                            debitoPlanoConta = g.Select(x => x.CreditoDebito).OfType<Debito>().ToListEmptyWhenNull().Sum(item => item.Valor)
                        })
                        .Select(a => new ResumoFinanceiroItemBaseDto
                        {
                            Tipo = "Plano de Contas",
                            Descricao = a.descricaoPlanoConta,
                            Total = a.creditoPlanoConta - a.debitoPlanoConta,
                            Credito = a.creditoPlanoConta,
                            Debito = a.debitoPlanoConta * -1
                        }).ToListEmptyWhenNull(),
                CentrosDeCusto = c.g.GroupBy(e => e.CentroCustoCodigo)
                        .Select(g => new
                        {
                            descricaoCentroCusto = centrosCusto?.FirstOrDefault(x => x.CodigosUnico.Contains(g.Key))?.Obter(g.Key)?.Descricao,
                            g,
                            creditoCentroCusto = g.Select(x => x.CreditoDebito).OfType<Credito>().ToListEmptyWhenNull().Sum(item => item.Valor),
                            debitoCentroCusto = g.Select(x => x.CreditoDebito).OfType<Debito>().ToListEmptyWhenNull().Sum(item => item.Valor)
                        })
                        .Select(a => new ResumoFinanceiroItemBaseDto
                        {
                            Tipo = "Centro de Custos",
                            Descricao = a.descricaoCentroCusto.ToStringEmptyWhenNull(),
                            Total = a.creditoCentroCusto - a.debitoCentroCusto,
                            Credito = a.creditoCentroCusto,
                            Debito = a.debitoCentroCusto * -1
                        }).ToList()
            }).ToList();

            // The grand totals are taken over all movements, not from the account rows. Credito
            // and Debito are not set on the summary DTO, only the net Total.
            decimal totalCredito = movimentosConta.Select(x => x.CreditoDebito).OfType<Credito>().Sum(x => x.Valor);
            decimal totalDebito = movimentosConta.Select(x => x.CreditoDebito).OfType<Debito>().Sum(x => x.Valor);

            resumoFinanceiroDto.Itens = resumoFinanceiroItensConta;
            // Net result across every account: total credits minus total debits.
            resumoFinanceiroDto.Total = totalCredito - totalDebito;

            return resumoFinanceiroDto;
        }
    }
}
