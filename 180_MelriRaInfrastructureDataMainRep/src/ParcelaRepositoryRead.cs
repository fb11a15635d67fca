/*
 * Reads installment documents (Parcela or a subtype) from a MongoDB collection and derives totals,
 * histories and cash-flow items from them. The Find, GetIn and GetOneBy overrides pass what the
 * base repository returns through Preencher before handing it back. ObterTotais builds one filter,
 * aggregates the last history value per situation code, then adds overdue sums from a second
 * filtered query. ObterHistoricosParcela pairs each installment with the id of a movement that
 * lists its Referencia. The cash-flow methods reduce installments or cheques to a due date, a
 * value and a total for FluxoCaixaItemValor.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Core;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ParcelaRepositoryRead<T> : RepositoryRead<T>, IParcelaRepositoryRead<T> where T : Parcela
    {
        /// <summary>
        /// Read repositories supplied by the constructor; in this code only
        /// _movimentacaoRepositoryRead is queried, to link installment references to movements.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        public ParcelaRepositoryRead(IRepositoryRead<Pessoa> pessoaRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IContaRepositoryRead contaRepositoryRead, IRepositoryRead<Cheque> chequeRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        public async Task<TotalParcelas> ObterTotais(ISpecification<T> specification, string informacao = null)
        {
            // The same filter feeds both the grouped totals and the overdue query, so every total
            // covers the same set of installments.
            var filter = GetFilter(specification, informacao);
            var histories = await SomarUltimoValorHistoricoPorSituacao(filter);
            // Situation code 3 goes to the first TotalParcelas argument and code 1 to the second;
            // a code with no matching group contributes 0.
            return PreencherTotalAtrasado(filter, new TotalParcelas(ObterTotalPorSituacao(histories, 3), ObterTotalPorSituacao(histories, 1)));
        }

        /// <summary>
        /// Groups matches by Situacao.Codigo and sums, per group, the last element of the
        /// Historico.Valor array, since $arrayElemAt with -1 picks the final entry. Example: two
        /// code-1 documents with values [100, 80] and [50] give a code-1 total of 130. A document
        /// with an empty Historico yields no element, which $sum skips.
        /// </summary>
        private async Task<IEnumerable<BsonDocument>> SomarUltimoValorHistoricoPorSituacao(FilterDefinition<T> filter) =>
            await Collection
                .Aggregate().Match(filter)
                .Group(new BsonDocument
                {
                    {"_id", "$Situacao.Codigo"},
                    {"Valor", new BsonDocument("$sum", new BsonDocument("$arrayElemAt", new BsonArray { "$Historico.Valor", -1 }))}
                }
                ).ToListAsync();

        private static decimal ObterTotalPorSituacao(IEnumerable<BsonDocument> totais, int codigo){
            // The group key must be numeric and equal the requested code; a missing group leaves
            // total null and the method returns 0.
            var total = totais.FirstOrDefault(x => x["_id"].IsNumeric && x["_id"].ToInt32() == codigo);
            // The summed double becomes a decimal rounded to two places, e.g. 99.999 becomes
            // 100.00.
            return HelperObject.IsNull(total) ? 0 : Math.Round(Convert.ToDecimal(total["Valor"].ToDouble()), 2);
        }

        private TotalParcelas PreencherTotalAtrasado(FilterDefinition<T> filter, TotalParcelas totalParcelas)
        {
            #region MONGODB
            var filterBuilder = Builders<T>.Filter;
            // Narrows the caller's filter to code-1 installments whose Vencimento is before
            // today's date, so a parcel due today is not yet overdue.
            var filter1 = filterBuilder.And(
                filter,
                filterBuilder.Where(x =>
                    x.Vencimento < DateTime.Today && x.Situacao.Codigo == 1
                	));

            // Each match's last history value is summed in memory after ToList; no matches gives
            // 0.
            totalParcelas.AdicionarTotalAtrasado(
            Collection.Find(filter1).Project(x => x.Historico.Last().Valor).ToList().Sum());
             
            #endregion
            
                // Only when T is exactly ParcelaRecebimento does it run the same filter a second
                // time and add the sum of ValorTotal as the overdue interest-and-fine total.
                if (typeof(T) == typeof(ParcelaRecebimento))
                {
                    totalParcelas.AdicionarTotalAtrasadoJuroMulta(
                                            Collection
                                                .Find(filter1).ToList()
                                                .Sum(x => x.ValorTotal));
                }

            return totalParcelas;
        }

        public override async Task<IPage<T>> Find(ISpecification<T> specification, string informacao, short pagina = 1,
            int tamanho = int.MaxValue, SortType pSort = default(SortType), Expression<Func<T, object>> pOrderBy = null)
        {
            // On a 64-bit system the query uses the numeric-ordering collation; otherwise the base
            // Find runs unchanged.
            var resultado =  VersaoSistemaOperacional.Is64Bit
                ? await FindNumericOrdering(specification, informacao, pagina, tamanho, pSort, pOrderBy)
                : await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy);
            // Either branch's list goes through Preencher and is rewrapped with the caller's page
            // number and size.
            return new Page<T>(pagina, tamanho, Preencher(resultado.Lista));
        }

        private async Task<IPage<T>> FindNumericOrdering(ISpecification<T> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue, SortType pSort = default(SortType), Expression<Func<T, object>> pOrderBy = null)
        {
            var resultado = new List<T>();
            // A '|' in informacao splits it into pieces, each queried with its own filter, for
            // example "12|34" runs two queries.
            if (informacao.Contains("|"))
            {
                var listaInformacao = informacao.Split('|').ToListEmptyWhenNull().ToList();

                foreach (var info in listaInformacao)
                {
                    // The "pt" collation with numericOrdering compares digit strings by value, so
                    // "9" sorts before "10". Paging and sorting apply to each piece separately, so
                    // with three pieces and tamanho 10 up to 30 items can come back.
                    var and = await
                        SortEx(Collection.Find(GetFilter(specification, info),
                        new FindOptions() { Collation = new Collation("pt", numericOrdering: true) }),
                        pagina, tamanho, pSort, pOrderBy)
                        .ToListAsync();
                    resultado.AddRange(and);
                }
            }
            else
            {
                var result = await
                    SortEx(Collection.Find(
                            GetFilter(specification, informacao), new FindOptions() { Collation = new Collation("pt", numericOrdering: true) }),pagina,
                        tamanho, pSort, pOrderBy)
                        .ToListAsync();
                resultado = result;
            }
            // DistinctBy keeps the first occurrence of each Id, so an installment matched by
            // several pieces appears once, at its earliest position.
            return new Page<T>(pagina, tamanho, resultado.DistinctBy(x => x.Id));
        }

        public override IEnumerable<T> GetIn<TField>(Expression<Func<T, TField>> field, IEnumerable<TField> fieldData)
        {
            return Preencher(base.GetIn(field, fieldData));
        }

        public override T GetOneBy<TField>(Expression<Func<T, TField>> field, TField fieldData)
        {
            var parcela = base.GetOneBy(field, fieldData);
            // Preencher is called only for a found installment; a null result is returned as is.
            return HelperObject.IsNotNull(parcela)
                ? Preencher(new List<T>() { parcela }).FirstOrDefault()
                : parcela;
        }

        public override IEnumerable<T> Find(ISpecification<T> specification)
        {
            return Preencher(base.Find(specification));
        }

        public async Task<IEnumerable<HistoricoParcela>> ObterHistoricosParcela(ISpecification<T> specification)
        {
            // Loads every installment matching the specification before any movement lookup.
            var parcelas = await Collection.Find(specification.SatisfiedBy()).ToListAsync();

            // Distinct references keep the movement query's input list free of repeats.
            var movimentacaoPorReferencia =
                ObterMovimentacaoPorReferenciaParcela(parcelas.Select(x => x.Referencia).Distinct().ToList());

            return
                parcelas.Select(
                    x =>
                        new HistoricoParcela(x.Id, x.Documento, x.Ordem, x.Descricao, x.DataEfetivacao, x.Vencimento,
                            x.Valor, x.ValorTotal, x.ValorQuitacao, x.DataQuitacao,
                            x.Situacao.Descricao, x.Pessoa?.Nome, x.Pessoa?.CpfCnpjFormatado,
                            ObterMovimentacaoReferencia(movimentacaoPorReferencia, x.Referencia)));
        }

        private IDictionary<long, string> ObterMovimentacaoPorReferenciaParcela(IList<long> referencias)
        {
            // An empty reference list returns an empty dictionary without querying movements.
            if (!referencias.Any())
                return new Dictionary<long, string>();
            // Keeps movements that cast to IMovimentacaoPagamentoRecebimento with a non-null
            // parcel list, flattens them into (Referencia, movement Id) pairs and groups by
            // Referencia. When several movements share a reference, the first one in query order
            // wins: if A and B both list 7, 7 maps to A's Id as a string. References of other
            // parcels in those movements also land in the dictionary.
            return
                _movimentacaoRepositoryRead
                    .Find(MovimentacaoSpecification.PorNotaFiscalEletronicaOuConsumidorEReferenciaParcela(referencias))
                    .ToListEmptyWhenNull()
                    .Where(
                            m =>
                                m.To<IMovimentacaoPagamentoRecebimento>()?.PagamentoRecebimento?.Parcelas != null)
                    .SelectMany(
                        m =>
                            m.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas
                                .Select(p => new { p.Referencia, m.Id }))
                    .GroupBy(x => x.Referencia)
                    .ToDictionary(g => g.Key, g => g.First().Id.ToStringEmptyWhenDefault());

        }

        private static string ObterMovimentacaoReferencia(IDictionary<long, string> movimentacaoPorReferencia, long referencia)
        {
            string movimentacaoId;
            // A reference with no movement maps to an empty string rather than null.
            return movimentacaoPorReferencia.TryGetValue(referencia, out movimentacaoId) ? movimentacaoId : string.Empty;
        }


        public IEnumerable<FluxoCaixaItemValor> ObterItensFluxoCaixa(ISpecification<T> specification)
        {
            // Excluding Pessoa, InformacoesPesquisa and Historico.EspeciePagamento keeps those
            // fields out of the loaded documents, which this method never reads.
            var projection =
                Builders<T>.Projection.Exclude("Pessoa")
                    .Exclude("InformacoesPesquisa").Exclude("Historico.EspeciePagamento");
            return
                GetCollection<T>()
                    .Find(specification.SatisfiedBy()).Project<T>(projection)
                     .ToList()
                     .Select(
                         x =>
                             new
                             {
                                 x.Vencimento,
                                 Valor = x.Historico.Last().Valor,
                                 x.ValorTotal,
                                 PercentualTaxa =
                                		x is IParcelaRecebimentoTaxa
                                        ? 
                                        	((IParcelaRecebimentoTaxa)x).TaxaRede != null ? ((IParcelaRecebimentoTaxa)x).TaxaRede.PercentualTaxa : 0
                                        :
                                        	0
                             })
                     .ToList()
                     .Select(x => FluxoCaixaItemValor.Criar<T>(x.Vencimento, x.Valor, x.ValorTotal, x.PercentualTaxa, false));
        }

        /// <summary>
        /// Cheques use PreDatado as the date and Valor as both value and total, with a zero rate;
        /// the final flag is true when the cheque lists any installment references.
        /// </summary>
        public IEnumerable<FluxoCaixaItemValor> ObterItensFluxoCaixa<TCheque>(ISpecification<TCheque> specification) where TCheque : Cheque
        {
            return
                GetCollection<TCheque>()
                    .Find(specification.SatisfiedBy()).Project(
                        x => new { x.PreDatado, x.Valor, x.ParcelasReferencia })
                    .ToList()
                    .Select(
                        x =>
                            FluxoCaixaItemValor.Criar<TCheque>(x.PreDatado, x.Valor, x.Valor, 0, x.ParcelasReferencia.Any()));
        }

        public decimal ObterValorSaldoAnteriorFluxoCaixa(ISpecification<T> specification)
        {
            // Sums the last history value of every matching installment with no grouping by
            // situation, the same per-document value the aggregation totals.
            return GetCollection<T>().AsQueryable().Where(specification.SatisfiedBy()).Sum(x => x.Historico.Last().Valor);
        }
    }
}
