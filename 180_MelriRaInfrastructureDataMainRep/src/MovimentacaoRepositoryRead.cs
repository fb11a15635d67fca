/*
 * Reads movement documents from a MongoDB collection and, for movements that carry a payment or
 * receipt, fills their installments with related people, accounts, chart-of-accounts entries, cost
 * centers and cheques taken from other read repositories. The GetIn overloads and GetOneBy run
 * their query and then pass the results through the filling step. Find returns the documents
 * without that step. The filling step gathers reference ids from every installment and its history
 * across all movements at once, so each related repository is queried once per call rather than
 * once per movement.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;
        private readonly IRepositoryEmpresaRead<Inutilizacao> _inutilizacaoRepositoryRead;

        public MovimentacaoRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead, IContaRepositoryRead contaRepositoryRead
            , IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead
            , IRepositoryRead<Cheque> chequeRepositoryRead, IRepositoryEmpresaRead<Inutilizacao> inutilizacaoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _chequeRepositoryRead = chequeRepositoryRead;
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
        }
        public override IEnumerable<Movimentacao> GetIn<TField>(Expression<Func<Movimentacao, TField>> field, IEnumerable<TField> fieldData)
        {
            return Preencher(base.GetIn<TField>(field, fieldData));
        }

        /// <summary>
        /// Joins three filters with AND: the specification, the user's company id and the In filter
        /// on the given field. ObjectId.Parse throws a FormatException if IdEmpresa is not a valid
        /// ObjectId string.
        /// </summary>
        public IEnumerable<Movimentacao> GetIn<TField>(ISpecification<Movimentacao> specification, Expression<Func<Movimentacao, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity)
        {
            var filterEmpresa = Builders<Movimentacao>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var filterGetIn = Builders<Movimentacao>.Filter.In(field, fieldData);
            FilterDefinition<Movimentacao> filterEmpresaGetIn = Builders<Movimentacao>.Filter.And(filterEmpresa, filterGetIn);

            return Preencher(Collection.Find(Builders<Movimentacao>.Filter.And(specification.SatisfiedBy(), filterEmpresaGetIn)).ToList());
        }

        /// <summary>
        /// The results here are not passed through Preencher, so their installments keep only their
        /// stored references.
        /// </summary>
        public IEnumerable<Movimentacao> Find(ISpecification<Movimentacao> specification, string informacao)
        {
            return Collection.Find(GetFilter(specification, informacao)).ToList();
        }

        /// <summary>
        /// The single base result goes in as a one-element params array, and FirstOrDefault takes
        /// the filled entry back out.
        /// </summary>
        public override Movimentacao GetOneBy<TField>(Expression<Func<Movimentacao, TField>> field, TField fieldData)
        {
            return PreencherPagamentosRecebimentos(base.GetOneBy(field, fieldData)).FirstOrDefault();
        }

        private IEnumerable<Movimentacao> Preencher(IEnumerable<Movimentacao> movimentacoes)
        {
            // ToArray enumerates the incoming sequence once, and this path always uses
            // ajustarConta false.
            return PreencherPagamentosRecebimentos(movimentacoes.ToArray());
        }

        public IEnumerable<Movimentacao> PreencherPagamentosRecebimentos(params Movimentacao[] movimentacoes)
        {
            return PreencherPagamentosRecebimentos(false, movimentacoes);
        }

        /// <summary>
        /// ajustarConta only decides whether the cash-book account is loaded; when false, null is
        /// passed to every installment's Preencher.
        /// </summary>
        public IEnumerable<Movimentacao> PreencherPagamentosRecebimentos(bool ajustarConta, params Movimentacao[] movimentacoes)
        {
            var movimentacoesList = movimentacoes.ToListEmptyWhenNull();
            // Company references from history entries are gathered as person ids and merged with
            // the installments' own person references at the lookup below. The casts throw
            // InvalidCastException if an installment or history entry is not the persistence type.
            var idsPessoas = movimentacoesList.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x =>
                x.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.SelectMany(y =>
                    ((ParcelaPersistencia) y).Historico.Select(h => ((HistoricoPersistencia)h).EmpresaReferencia))).ToList();
            var idsPessoasParcelas = movimentacoesList.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>())
                .SelectMany(x => x.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Select(y => ((ParcelaPersistencia) y).PessoaReferencia))
                .ToList();
            var idsContas = movimentacoesList.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x =>
                x.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.SelectMany(y =>
                    ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ContaReferencia)))
                .ToList();
            var idsCheques = movimentacoesList.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x =>
                x.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.SelectMany(y =>
                    ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ChequeReferencia)))
                .ToList();

            // Distinct sends each id once. For example, two installments for the same person plus
            // one history entry naming another company yield two ids and a single query.
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, idsPessoasParcelas.Concat(idsPessoas).Distinct()).ToList();
            var contas = _contaRepositoryRead.GetIn(x => x.Id, idsContas.Distinct()).ToList();
            var contaLivroCaixa = ajustarConta ? _contaRepositoryRead.ObterContaLivroCaixa() : null;
            // Plans of accounts and cost centers are loaded in full rather than filtered by id,
            // since no ids are gathered for them.
            var planosConta = _planoContaRepositoryRead.GetAll().ToList();
            var centrosCusto = _centroCustoRepositoryRead.GetAll().ToList();
            var cheques = _chequeRepositoryRead.GetIn(x => x.Id, idsCheques.Distinct()).ToList();

            // Movements are changed in place and returned. Those without a payment or receipt pass
            // through untouched.
            return movimentacoesList.Select(movimentacao =>
            {
                movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mpr =>
                {
                    // Each installment picks its own related objects out of the preloaded lists,
                    // so no further repository calls happen inside this loop.
                    var parcelas = mpr.PagamentoRecebimento.Parcelas.Select(p =>
                        p.Preencher(pessoas, contas, planosConta, centrosCusto, cheques, contaLivroCaixa)).ToList();
                    // The payment or receipt is rebuilt from the filled installment list,
                    // replacing the stored one.
                    mpr.PagamentoRecebimento.Criar(parcelas);
                });

                // The ToList below forces this mutation to run before the method returns instead
                // of lazily on later enumeration.
                return movimentacao;
            }).ToList();
        }
    }
}
