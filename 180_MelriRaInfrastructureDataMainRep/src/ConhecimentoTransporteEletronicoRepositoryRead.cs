/*
 * Reads electronic transport documents (ConhecimentoTransporteEletronico) from a MongoDB
 * collection and fills the installments of their payments or receipts with related records. The
 * GetIn overloads and GetOneBy send their results through PreencherPagamentosRecebimentos. That
 * method gathers the referenced ids across every document, loads people, accounts and cheques in
 * one batch per type, and loads every chart-of-accounts and cost-center entry. Each installment
 * then receives these shared lists. Find returns documents as stored, without this filling.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ConhecimentoTransporteEletronicoRepositoryRead : RepositoryEmpresaRead<ConhecimentoTransporteEletronico>, IConhecimentoTransporteEletronicoRepositoryRead
    {        
        /// <summary>
        /// Used only to resolve references held by installments and their history entries.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;


        public ConhecimentoTransporteEletronicoRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead,
                                                   IContaRepositoryRead contaRepositoryRead,
                                                   IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
                                                   IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                                   IRepositoryRead<Cheque> chequeRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
        }
        /// <summary>
        /// Runs the base query, then fills installments so callers receive resolved references.
        /// </summary>
        public override IEnumerable<ConhecimentoTransporteEletronico> GetIn<TField>(Expression<Func<ConhecimentoTransporteEletronico, TField>> field, IEnumerable<TField> fieldData)
        {
            return Preencher(base.GetIn(field, fieldData));
        }
        /// <summary>
        /// The company id from the user identity, the field-in-values condition and the
        /// specification are combined with AND. ObjectId.Parse throws if IdEmpresa is not a valid
        /// ObjectId string.
        /// </summary>
        public IEnumerable<ConhecimentoTransporteEletronico> GetIn<TField>(ISpecification<ConhecimentoTransporteEletronico> specification, Expression<Func<ConhecimentoTransporteEletronico, TField>> field, IEnumerable<TField> fieldData, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            var filter1 = Builders<ConhecimentoTransporteEletronico>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var filter2 = Builders<ConhecimentoTransporteEletronico>.Filter.In(field, fieldData);
            var filter = Builders<ConhecimentoTransporteEletronico>.Filter.And(filter1, filter2);
            return Preencher(this.Collection.Find(Builders<ConhecimentoTransporteEletronico>.Filter.And(specification.SatisfiedBy(), filter)).ToList());
        }
        /// <summary>
        /// Unlike GetIn and GetOneBy, results skip Preencher, so installment references stay
        /// unresolved.
        /// </summary>
        public IEnumerable<ConhecimentoTransporteEletronico> Find(ISpecification<ConhecimentoTransporteEletronico> specification, string informacao)
        {
            return this.Collection.Find(GetFilter(specification, informacao)).ToList();
        }
        public override ConhecimentoTransporteEletronico GetOneBy<TField>(Expression<Func<ConhecimentoTransporteEletronico, TField>> field, TField fieldData)
        {
            // The single result is wrapped in a one-element array so it goes through the same
            // batch filling, and FirstOrDefault unwraps it.
            return PreencherPagamentosRecebimentos(new[] { base.GetOneBy(field, fieldData) }).FirstOrDefault();
        }
        private IEnumerable<ConhecimentoTransporteEletronico> Preencher(IEnumerable<ConhecimentoTransporteEletronico> movimentacoes)
        {
            // ToArray materializes the query once, so the repeated passes over the documents below
            // do not run it again.
            return PreencherPagamentosRecebimentos(movimentacoes.ToArray());
        }
        public IEnumerable<ConhecimentoTransporteEletronico> PreencherPagamentosRecebimentos(params ConhecimentoTransporteEletronico[] movimentacoes)
        {
            // With ajustarConta false, no cash-book account is loaded and each installment
            // receives null for it.
            return PreencherPagamentosRecebimentos(false, movimentacoes);
        }
        public IEnumerable<ConhecimentoTransporteEletronico> PreencherPagamentosRecebimentos(bool ajustarConta, params ConhecimentoTransporteEletronico[] movimentacoes)
        {
            var movs = movimentacoes.ToListEmptyWhenNull();
            // Person ids come from two sources: each history entry's EmpresaReferencia here, and
            // each installment's PessoaReferencia on the next line. Only documents implementing
            // IMovimentacaoPagamentoRecebimento contribute. A null PagamentoRecebimento or a null
            // installment list counts as empty. The casts to ParcelaPersistencia and
            // HistoricoPersistencia throw if an installment or entry is another type.
            var pessoasIds = movs.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => ((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).EmpresaReferencia)).ToList();
            pessoasIds.AddRange(movs.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => ((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas ?? new List<Parcela>()).Select(y => ((ParcelaPersistencia)y).PessoaReferencia));
            var contasIds = movs.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => ((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ContaReferencia)).ToList();
            var chequesIds = movs.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => ((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ChequeReferencia)).ToList();
            // Distinct requests each id once. For example, three installments of the same person
            // yield one id in the query.
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds.Distinct()).ToList();
            var contas = _contaRepositoryRead.GetIn(x => x.Id, contasIds.Distinct()).ToList();
            // The cash-book account is fetched only when ajustarConta is true.
            var contaLivroCaixa = ajustarConta ? _contaRepositoryRead.ObterContaLivroCaixa() : null;
            // Charts of accounts and cost centers are loaded in full rather than by referenced id.
            var planosConta = _planoContaRepositoryRead.GetAll().ToList();
            var centrosCusto = _centroCustoRepositoryRead.GetAll().ToList();
            var cheques = _chequeRepositoryRead.GetIn(x => x.Id, chequesIds.Distinct()).ToList();
            // The same document instances are mutated and returned. The final ToList forces the
            // filling to happen before the method returns instead of on later enumeration.
            return movs.Select(movimentacao =>
            {
                movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mpr =>
                {
                    // Each installment's Preencher receives the shared lookup lists. Criar is then
                    // called with the resulting list, so the filled installments reach the payment
                    // or receipt. If Parcelas is null, parcelas is null and Criar is called with
                    // null.
                    var parcelas = mpr.PagamentoRecebimento?.Parcelas?.Select(p =>
                    p.Preencher(pessoas, contas, planosConta, centrosCusto, cheques, contaLivroCaixa)).ToList();
                    mpr.PagamentoRecebimento?.Criar(parcelas);
                });
                return movimentacao;
            }).ToList();
        }
    }
}
