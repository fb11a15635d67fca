/*
 * Reads MovimentacaoCtrc documents from MongoDB, scoped to a company, and fills in the
 * payment/receipt data of those that implement IMovimentacaoPagamentoRecebimento. The GetIn
 * overloads and GetOneBy send their results through PreencherPagamentosRecebimentos. That method
 * gathers person, account and cheque ids from every Parcela and its Historico entries. It loads
 * those entities in batches, along with every PlanoConta and CentroCusto, and rebuilds each
 * Parcela from the loaded lists. Find returns the documents as stored, without this step.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class MovimentacaoCtrcRepositoryRead : RepositoryEmpresaRead<MovimentacaoCtrc>, IMovimentacaoCtrcRepositoryRead
    {
        /// <summary>
        /// These five read repositories are used only by PreencherPagamentosRecebimentos, to
        /// resolve the references held in installments and their history.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<Cheque> _chequeRepositoryRead;

        public MovimentacaoCtrcRepositoryRead(
            IPessoaRepositoryRead pessoaRepositoryRead,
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

        public override IEnumerable<MovimentacaoCtrc> GetIn<TField>(System.Linq.Expressions.Expression<Func<MovimentacaoCtrc, TField>> field, IEnumerable<TField> fieldData)
            => Preencher(base.GetIn(field, fieldData));

        public IEnumerable<MovimentacaoCtrc> GetIn<TField>(ISpecification<MovimentacaoCtrc> specification, System.Linq.Expressions.Expression<Func<MovimentacaoCtrc, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws if IdEmpresa is not a valid ObjectId string. The company
            // filter is ANDed with both the In filter and the specification, so only the user's
            // company documents can match.
            FilterDefinition<MovimentacaoCtrc> filterEmpresa = Builders<MovimentacaoCtrc>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            FilterDefinition<MovimentacaoCtrc> filterFieldData = Builders<MovimentacaoCtrc>.Filter.In(field, fieldData);
            FilterDefinition<MovimentacaoCtrc> filterIn = Builders<MovimentacaoCtrc>.Filter.And(filterEmpresa, filterFieldData);
            return Preencher(Collection.Find(Builders<MovimentacaoCtrc>.Filter.And(specification.SatisfiedBy(), filterIn)).ToList());
        }

        public IEnumerable<MovimentacaoCtrc> Find(ISpecification<MovimentacaoCtrc> specification, string informacao)
            => Collection.Find(GetFilter(specification, informacao)).ToList();

        public override MovimentacaoCtrc GetOneBy<TField>(System.Linq.Expressions.Expression<Func<MovimentacaoCtrc, TField>> field, TField fieldData)
            => PreencherPagamentosRecebimentos(base.GetOneBy(field, fieldData)).FirstOrDefault();

        #region Funcoes Privadas

        /// <summary>
        /// ToArray materializes the incoming sequence so it can be passed as the params array.
        /// </summary>
        private IEnumerable<MovimentacaoCtrc> Preencher(IEnumerable<MovimentacaoCtrc> movimentacoes) => PreencherPagamentosRecebimentos(movimentacoes.ToArray());

        /// <summary>
        /// With ajustarConta false, no livro caixa account is loaded, and null is passed to every
        /// Parcela.Preencher.
        /// </summary>
        public IEnumerable<MovimentacaoCtrc> PreencherPagamentosRecebimentos(params MovimentacaoCtrc[] movimentacoes) => PreencherPagamentosRecebimentos(false, movimentacoes);

        public IEnumerable<MovimentacaoCtrc> PreencherPagamentosRecebimentos(bool ajustarConta, params MovimentacaoCtrc[] movimentacoes)
        {
            var moviments = movimentacoes.ToListEmptyWhenNull();
            // Movements whose PagamentoRecebimento or Parcelas is null contribute no ids, because
            // of the empty-list fallback. The casts throw InvalidCastException if an installment
            // or history entry is not the persistence type. History EmpresaReferencia values are
            // resolved as Pessoa ids.
            var pessoasContasIds = moviments.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => (((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas) ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).EmpresaReferencia)).ToList();
            var pessoasIds = moviments.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => (((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas) ?? new List<Parcela>()).Select(y => ((ParcelaPersistencia)y).PessoaReferencia).ToList();
            var contasIds = moviments.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => (((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas) ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ContaReferencia)).ToList();
            var chequesIds = moviments.Where(m => m.Is<IMovimentacaoPagamentoRecebimento>()).SelectMany(x => (((IMovimentacaoPagamentoRecebimento)x).PagamentoRecebimento?.Parcelas) ?? new List<Parcela>()).SelectMany(y => ((ParcelaPersistencia)y).Historico.Select(h => ((HistoricoPersistencia)h).ChequeReferencia)).ToList();
            // Installment and history person ids are merged and deduplicated into one query. For
            // example, PessoaReferencia A with history companies A and B queries {A, B} once.
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds.Concat(pessoasContasIds).Distinct()).ToList();
            var contas = _contaRepositoryRead.GetIn(x => x.Id, contasIds.Distinct()).ToList();
            // The livro caixa account is fetched only when ajustarConta is true.
            var contaLivroCaixa = ajustarConta ? _contaRepositoryRead.ObterContaLivroCaixa() : null;
            // Every plan and cost centre is loaded, whether or not any installment references it.
            var planosConta = _planoContaRepositoryRead.GetAll().ToList();
            var centrosCusto = _centroCustoRepositoryRead.GetAll().ToList();
            var cheques = _chequeRepositoryRead.GetIn(x => x.Id, chequesIds.Distinct()).ToList();
            // The closing ToList forces the Select to run now. Without it, the in-place filling
            // would be deferred and repeated on each enumeration. The same movement instances are
            // returned, mutated.
            return moviments.Select(movimentacao =>
            {
                movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mpr =>
                {
                    // Every Parcela receives the same shared lookup lists. Criar is skipped when
                    // PagamentoRecebimento is null, and receives null when Parcelas is null.
                    var parcelas = mpr.PagamentoRecebimento?.Parcelas?.Select(p => p.Preencher(pessoas, contas, planosConta, centrosCusto, cheques, contaLivroCaixa)).ToList();
                    mpr.PagamentoRecebimento?.Criar(parcelas);
                });
                return movimentacao;
            }).ToList();
        }

        #endregion
    }
}
