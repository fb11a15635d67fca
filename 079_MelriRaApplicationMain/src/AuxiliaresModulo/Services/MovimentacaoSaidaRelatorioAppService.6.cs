/*
 * Totals the sale-of-goods movements of the user's company in a date range by payment species,
 * split per seller. TotalizacaoPorEspeciePorVendedor selects movements through chained
 * MovimentacaoSpecification filters and turns each payment, or each receivable parcel, into a
 * TotalizacaoEspecieDto. Each DTO then passes through RatearPorVendedor with the rateios from
 * ObterRateiosPorVendedor, which receives a seller-name dictionary built once from the whole
 * result set. Card, digital-wallet and POS-terminal rows are kept in a separate list that is
 * merged into the totals and also returned on its own. The merged rows are grouped by species,
 * brand and seller, optionally per day, and each group gets its share of the grand total.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Representantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Only movements of the caller's company (usuarioIdentity.IdEmpresa) are read.
        /// vendedorReferencia is used both in the query filter and in the rateio lookup.
        /// centroCustoReferencia, when not null or empty, drops receivable movements that have no
        /// parcel in that cost centre.
        /// </summary>
        public async Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspeciePorVendedor(DateTime dataInicial, DateTime dataFinal, string vendedorReferencia,
                int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // Filled by one of the two branches below; it may hold a lazily combined sequence
            // until it is materialised after the branches.
            IEnumerable<Movimentacao> queryMovimentacaoResultado;

            // Asking for Autorizado does not query that situation itself: this branch reads
            // Contingencia and EmProcessamento movements and merges them.
            if (situacaoMovimentacao == (int)EnumSituacaoMovimentacao.Autorizado)
            {
                // Each filter wraps the previous one. The chain starts from active movements of
                // the company in the emission date range, then adds origin, sale-of-goods nature,
                // normal issuance purpose, situation and seller. This first query pins the
                // situation to Contingencia.
                var queryContingencia = MovimentacaoSpecification.PorVendedor(
                                     MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                                     MovimentacaoSpecification.PorSituacao(
                                     MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                     MovimentacaoSpecification.PorNaturezaOperacao(
                                     MovimentacaoSpecification.PorOrigem(
                                     MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao),
                                     (int)DomainCrosscutting.Main.Aggregates.MovimentacoesAgg.Enums.EnumNaturezaOperacao.VendaDeMercadaria)),
                                     (int)EnumSituacaoMovimentacao.Contingencia)), vendedorReferencia);

                // Awaited before the second query is built, so the two reads run one after the
                // other.
                var resultadoContingencia = await _movimentacaoRepositoryRead.FindAsync(queryContingencia);

                // Same chain as above; only the situation differs, pinned here to EmProcessamento.
                var queryEmProcessamento = MovimentacaoSpecification.PorVendedor(
                                           MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                                           MovimentacaoSpecification.PorSituacao(
                                           MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                                           MovimentacaoSpecification.PorNaturezaOperacao(
                                           MovimentacaoSpecification.PorOrigem(
                                           MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao),
                                           (int)DomainCrosscutting.Main.Aggregates.MovimentacoesAgg.Enums.EnumNaturezaOperacao.VendaDeMercadaria)),
                                           (int)EnumSituacaoMovimentacao.EmProcessamento)), vendedorReferencia);

                var resultadoEmProcessamento = await _movimentacaoRepositoryRead.FindAsync(queryEmProcessamento);

                // Union drops duplicates by the movements' equality, so a movement returned by
                // both queries is counted once. The combined sequence is only evaluated at
                // ToListEmptyWhenNull below.
                queryMovimentacaoResultado = resultadoContingencia.Union(resultadoEmProcessamento);
            }
            else
            {
                // Any other situation code is passed to PorSituacao as given, in a single query.
                var query = MovimentacaoSpecification.PorVendedor(
                            MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                            MovimentacaoSpecification.PorSituacao(
                            MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorNaturezaOperacao(
                            MovimentacaoSpecification.PorOrigem(
                            MovimentacaoSpecification.PorDataHoraEmissao(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao),
                            (int)DomainCrosscutting.Main.Aggregates.MovimentacoesAgg.Enums.EnumNaturezaOperacao.VendaDeMercadaria)), situacaoMovimentacao)), vendedorReferencia);

                queryMovimentacaoResultado = await _movimentacaoRepositoryRead.FindAsync(query);
            }

            // Materialised once so the name lookup and both loops walk the same movements. A null
            // result becomes an empty list, which ends in empty totals.
            List<Movimentacao> listaMovimentacaoResultado = queryMovimentacaoResultado.ToListEmptyWhenNull();
            // Seller names keyed by ObjectId are built from the whole result before the loops, so
            // every ObterRateiosPorVendedor call below shares the same dictionary.
            Dictionary<ObjectId, string> dicionarioNomeVendedor = ObterNomesVendedores(listaMovimentacaoResultado);

            // Collects every row that feeds the grouped totals, including the card-like rows added
            // at the end of the first pass.
            var lista = new List<TotalizacaoEspecieDto>();
            // Holds card, digital-wallet and POS-terminal rows only; it is merged into lista and
            // also returned ungrouped.
            var listaCartoes = new List<TotalizacaoEspecieDto>();

            // First pass: the negated IsNot selects movements that implement
            // IMovimentacaoPagamento.
            foreach (var movimentacao in listaMovimentacaoResultado)
            {
                // Pagamentos
                if (!movimentacao.IsNot<IMovimentacaoPagamento>())
                {
                    // Filtro por centro de custo
                    if (movimentacao.Is<IMovimentacaoPagamentoRecebimento>() && !centroCustoReferencia.IsNullOrEmpty() &&
                        !movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Any(x => x.CentroCustoCodigo.Equals(centroCustoReferencia)))
                        continue;

                    // The rateios decide how each value is split among sellers; a movement with no
                    // rateio contributes no rows at all.
                    var rateios = ObterRateiosPorVendedor(movimentacao, dicionarioNomeVendedor, vendedorReferencia);
                    
                    if(!rateios.Any())
                        continue;

                    // A null payment list becomes empty, so the filters below simply yield
                    // nothing.
                    var listaPagamentos = movimentacao.To<IMovimentacaoPagamento>().Pagamentos.ToListEmptyWhenNull();

                    // Plain payments are every payment except card, digital wallet and POS
                    // terminal, which are expanded per transaction below. Data keeps only the date
                    // here, while card-like rows keep the full emission time; the daily grouping
                    // uses .Date, so both land on the same day. The single & gives the same result
                    // as && here because both operands are booleans.
                    lista.AddRange(listaPagamentos.Where(x => !(x is IItemPagamentoCartao) && !(x is ItemPagamentoCarteiraDigital) & !(x is ItemPagamentoTerminalPos))
                        .Select(p => new TotalizacaoEspecieDto
                        {
                            Codigo = p.EspeciePagamento.Codigo,
                            Descricao = p.EspeciePagamento.Descricao,
                            Valor = p.Valor,
                            Data = movimentacao.DataHoraEmissao.Date
                        }).SelectMany(x => RatearPorVendedor(x, rateios)).ToListEmptyWhenNull());

                    // Card payments are those implementing IItemPagamentoCartao.
                    var pagamentosTef = listaPagamentos.Where(x => x is IItemPagamentoCartao);

                    // Each card payment expands into one row per InformacoesTransacaoRelatorio
                    // entry, with a Débito or Crédito suffix on the description. For an exact
                    // InformacaoTransacaoTef, NumeroParcelas is its own count, except that a
                    // credit count of 0 becomes 1. Otherwise, debit or a Debito rate gives 0,
                    // CreditoAVista gives 1, and Credito gives its count, or 1 when the count is
                    // 0. Any other rate takes the DebitoParcelado count, or 0. For example, credit
                    // with a Credito rate of 3 parcels gives 3, and with 0 parcels gives 1.
                    listaCartoes.AddRange(pagamentosTef.OfType<IItemPagamentoCartao>().SelectMany(parcela => parcela.InformacoesTransacaoRelatorio, (parcela, tef) => new { parcela, tef })
                        .Select(a => new { a.parcela, a.tef, creditoDebito = a.tef.Debito ? "Débito" : "Crédito" }).Select(a => new TotalizacaoEspecieDto()
                        {
                            Codigo = a.parcela.EspeciePagamento.Codigo,
                            Descricao = $"{a.parcela.EspeciePagamento.Descricao} {a.creditoDebito}",
                            DescricaoBandeira = a.tef.DescricaoRelatorio,
                            Valor = a.tef.Valor,
                            Data = movimentacao.DataHoraEmissao,
                            Debito = a.tef.Debito,
                            NumeroParcelas = a.tef.IsExactlyObject<InformacaoTransacaoTef>()
                                             ? (!a.tef.Debito && a.tef.To<InformacaoTransacaoTef>().NumeroParcelas == 0 ? 1 : a.tef.To<InformacaoTransacaoTef>().NumeroParcelas)
                                             : (!a.tef.Debito && a.tef.Taxa?.Is<Debito>() != true)
                                                 ? (a.tef.Taxa?.Is<CreditoAVista>() == true
                                                     ? 1
                                                     : a.tef.Taxa?.Is<Credito>() == true
                                                         ? ((a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) != 0 ? (a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) : 1)
                                                         : (a.tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0))
                                                 : 0
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));

                    // Digital-wallet payments are matched by their concrete type,
                    // ItemPagamentoCarteiraDigital.
                    var pagamentosCarteiraDigital = listaPagamentos.Where(x => x is ItemPagamentoCarteiraDigital);

                    // Wallet transactions come from InformacoesTransacao and follow the same
                    // parcel-count rule as cards. Their description gets no Débito/Crédito suffix,
                    // and the brand column takes the transaction's Tipo.
                    listaCartoes.AddRange(pagamentosCarteiraDigital.OfType<ItemPagamentoCarteiraDigital>()
                        .SelectMany(parcela => parcela.InformacoesTransacao, (parcela, tef) => new { parcela, tef })
                        .Select(a => new TotalizacaoEspecieDto()
                        {
                            Codigo = a.parcela.EspeciePagamento.Codigo,
                            Descricao = a.parcela.EspeciePagamento.Descricao,
                            DescricaoBandeira = a.tef.Tipo,
                            Valor = a.tef.Valor,
                            Data = movimentacao.DataHoraEmissao,
                            Debito = a.tef.Debito,
                            NumeroParcelas = a.tef.IsExactlyObject<InformacaoTransacaoTef>()
                                             ? (!a.tef.Debito && a.tef.To<InformacaoTransacaoTef>().NumeroParcelas == 0 ? 1 : a.tef.To<InformacaoTransacaoTef>().NumeroParcelas)
                                             : (!a.tef.Debito && a.tef.Taxa?.Is<Debito>() != true)
                                                 ? (a.tef.Taxa?.Is<CreditoAVista>() == true
                                                     ? 1
                                                     : a.tef.Taxa?.Is<Credito>() == true
                                                         ? ((a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) != 0 ? (a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) : 1)
                                                         : (a.tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0))
                                                 : 0
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));

                    // POS-terminal payments are matched by their concrete type,
                    // ItemPagamentoTerminalPos.
                    var pagamentosTerminalPostef = listaPagamentos.Where(x => x is ItemPagamentoTerminalPos);

                    // Terminal transactions come from PagamentosTransacoes. The exact-type check
                    // is against PagamentoTransacao instead of InformacaoTransacaoTef; otherwise
                    // the parcel rule and the Débito/Crédito suffix match the card case.
                    listaCartoes.AddRange(pagamentosTerminalPostef.OfType<ItemPagamentoTerminalPos>()
                        .SelectMany(parcela => parcela.PagamentosTransacoes, (parcela, tef) => new { parcela, tef })
                        .Select(a => new { a.parcela, a.tef, creditoDebito = a.tef.Debito ? "Débito" : "Crédito" })
                        .Select(a => new TotalizacaoEspecieDto()
                        {
                            Codigo = a.parcela.EspeciePagamento.Codigo,
                            Descricao = $"{a.parcela.EspeciePagamento.Descricao} {a.creditoDebito}",
                            DescricaoBandeira = a.tef.DescricaoRelatorio,
                            Valor = a.tef.Valor,
                            Data = movimentacao.DataHoraEmissao,
                            Debito = a.tef.Debito,
                            NumeroParcelas = a.tef.IsExactlyObject<PagamentoTransacao>()
                                             ? (!a.tef.Debito && a.tef.To<PagamentoTransacao>().NumeroParcelas == 0 ? 1 : a.tef.To<PagamentoTransacao>().NumeroParcelas)
                                             : (!a.tef.Debito && a.tef.Taxa?.Is<Debito>() != true)
                                                 ? (a.tef.Taxa?.Is<CreditoAVista>() == true
                                                     ? 1
                                                     : a.tef.Taxa?.Is<Credito>() == true
                                                         ? ((a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) != 0 ? (a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) : 1)
                                                         : (a.tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0))
                                                 : 0,
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));
                } 
            }

            // Card-like rows join the totals only after both kinds of payment rows are built;
            // listaCartoes itself stays unchanged for the return value.
            lista.AddRange(listaCartoes);

            // Second pass: the negated IsNot selects movements that carry a receivable
            // (IMovimentacaoPagamentoRecebimento).
            foreach (var movimentacao in listaMovimentacaoResultado)
            {
                // Pagamentos-Recebimentos
                if (!movimentacao.IsNot<IMovimentacaoPagamentoRecebimento>())
                {
                    // Only movements with no payments reach the parcel rows, so a movement whose
                    // payments were counted in the first pass is not counted again. To may yield
                    // null, hence the ?., and a null list and an empty list both pass.
                    if (movimentacao.To<IMovimentacaoPagamento>()?.Pagamentos.ToListEmptyWhenNull().Any() != true)
                    {
                        // Same cost-centre filter as in the first pass; a parcel must match the
                        // code exactly via Equals.
                        if (movimentacao.Is<IMovimentacaoPagamentoRecebimento>() && !centroCustoReferencia.IsNullOrEmpty() &&
                        !movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Any(x => x.CentroCustoCodigo.Equals(centroCustoReferencia)))
                            continue;

                        // Same rateio lookup as in the first pass, so parcels are split among
                        // sellers the same way as payments.
                        var rateios = ObterRateiosPorVendedor(movimentacao, dicionarioNomeVendedor, vendedorReferencia);

                        // With no rateio the movement adds no rows.
                        if (!rateios.Any())
                            continue;

                        // Every parcel except rate parcels (IParcelaRecebimentoTaxa) becomes a row
                        // without a brand.
                        var parcelasPagamentoRecebimento = (movimentacao as IMovimentacaoPagamentoRecebimento)
                            .PagamentoRecebimento.Parcelas.Where(x => !(x is IParcelaRecebimentoTaxa));

                        // Unlike the payment rows, Data keeps the full emission time here;
                        // grouping by day still truncates it.
                        lista.AddRange(parcelasPagamentoRecebimento.Select(p => new TotalizacaoEspecieDto()
                        {
                            Codigo = p.EspeciePagamento.Codigo,
                            Descricao = p.EspeciePagamento.Descricao,
                            Valor = p.Valor,
                            Data = movimentacao.DataHoraEmissao
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));

                        // OfType picks card parcels independently of the filter above. A card
                        // parcel that is not a rate parcel therefore yields a row in both lists,
                        // and the two rows group apart because their brands differ.
                        var parcelasPagamentoRecebimentoCartao = (movimentacao as IMovimentacaoPagamentoRecebimento)
                            .PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCartao>();

                        // The brand text joins the parcel's network description and card type with
                        // a space.
                        lista.AddRange(parcelasPagamentoRecebimentoCartao.Select(p => new TotalizacaoEspecieDto()
                        {
                            Codigo = p.EspeciePagamento.Codigo,
                            Descricao = p.EspeciePagamento.Descricao,
                            DescricaoBandeira = $"{ p.DescricaoRede } { p.ObterEspecieTipoCartao }",
                            Valor = p.Valor,
                            Data = movimentacao.DataHoraEmissao
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));


                        // Wallet parcels are picked the same way, independently of the rate-parcel
                        // filter.
                        var parcelasPagamentoRecebimentoCarteiraDigital = (movimentacao as IMovimentacaoPagamentoRecebimento)
                            .PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCarteiraDigital>();

                        // For wallet parcels the brand column holds only the card-type text, with
                        // no network.
                        lista.AddRange(parcelasPagamentoRecebimentoCarteiraDigital.Select(p => new TotalizacaoEspecieDto()
                        {
                            Codigo = p.EspeciePagamento.Codigo,
                            Descricao = p.EspeciePagamento.Descricao,
                            DescricaoBandeira = p.ObterEspecieTipoCartao,
                            Valor = p.Valor,
                            Data = movimentacao.DataHoraEmissao
                        }).SelectMany(x => RatearPorVendedor(x, rateios)));
                    }
                }
            }

            // Groups by code, description, brand and seller, adding the calendar day when
            // agruparPorDia is set. Valor sums the group, and Quantidade counts its rows after
            // rateio, so one payment split between two sellers counts once in each seller's group.
            // Participacao is the group's percentage of the sum of all rows: a group of 250 out of
            // 1000 gives 25. The branch that does not group by day leaves Data unset.
            var listaReturn = agruparPorDia ? lista.ToListEmptyWhenNull().GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira, g.Vendedor, g.Data.Date }).Select(s => new TotalizacaoEspecieDto()
            {
                Codigo = s.Key.Codigo,
                Descricao = s.Key.Descricao,
                DescricaoBandeira = s.Key.DescricaoBandeira,
                Valor = s.Sum(x => x.Valor),
                Quantidade = s.Count(),
                Participacao = (s.Sum(x => x.Valor) * 100) / lista.Sum(x => x.Valor),
                Vendedor = s.Key.Vendedor,
                Data = s.Key.Date
            }).ToListEmptyWhenNull() : lista.ToListEmptyWhenNull().GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira, g.Vendedor }).Select(s => new TotalizacaoEspecieDto()
            {
                Codigo = s.Key.Codigo,
                Descricao = s.Key.Descricao,
                DescricaoBandeira = s.Key.DescricaoBandeira,
                Valor = s.Sum(x => x.Valor),
                Quantidade = s.Count(),
                Participacao = (s.Sum(x => x.Valor) * 100) / lista.Sum(x => x.Valor),
                Vendedor = s.Key.Vendedor
            }).ToListEmptyWhenNull();

            // Lista holds the grouped totals. ListaCartoes holds the card, wallet and terminal
            // rows ungrouped, with full emission timestamps, one per seller after rateio.
            return new ResumoTotalizacaoEspecieDto { Lista = listaReturn, ListaCartoes = listaCartoes };
        }
    }
}
