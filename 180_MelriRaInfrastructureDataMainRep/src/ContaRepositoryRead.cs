/*
 * Reads accounts from MongoDB and fills in linked data that is stored only as references. Reads
 * that return accounts go through Preencher, which batch-loads bank persons, chart-of-accounts
 * nodes and cost-centre nodes for boleto agency accounts and attaches them. ObterSaldoConta joins
 * stored balances with account description and active flag. ObterContaLivroCaixa resolves the
 * cash-book account, falling back to any active plain account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{

    public class ContaRepositoryRead : RepositoryRead<Conta>, IContaRepositoryRead
    {
        /// <summary>
        /// Lookup sources used only by Preencher to resolve references held by AgenciaBoleto
        /// accounts.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;

        public ContaRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
        }

        public Conta ObterContaLivroCaixa()
        {
            // Goes through the overridden GetById, so a found account is already filled in.
            var conta = GetById(LivroCaixa.Id);
            if (conta == null)
            {
                // Fallback: the first active account that is neither an Agencia nor an
                // AgenciaBoleto. The order among several matches is whatever the collection
                // returns.
                conta = Collection.FindSync(x => x.Ativo == true && (x is Agencia) == false &&
                                                 (x is AgenciaBoleto) == false).FirstOrDefault();
            }
            // Reached when both the fixed id and the fallback find nothing, so callers never get
            // null.
            if (conta == null)
            {
                throw new Exception("Não foi encontrada conta do tipo \"Livro caixa\"!");
            }

            return conta;
        }

        public IEnumerable<SaldoConta> ObterSaldoConta(string idEmpresa)
        {
            ObjectId empresaReferecia;
            // The result of TryParse is ignored; an unparsable id leaves the default ObjectId,
            // which the next check treats as "no company filter".
            ObjectId.TryParse(idEmpresa, out empresaReferecia);
            // With no usable company id, balances of every company are returned; otherwise only
            // those whose EmpresaReferencia matches.
            var saldosConta = empresaReferecia.IsDefaultOrEmpty()
                ? GetCollection<SaldoConta>().Find(x => true).ToList()
                : GetCollection<SaldoConta>().Find(x => x.EmpresaReferencia.Equals(empresaReferecia)).ToList();

            // Loads every account, projected to the three fields needed for the join. This runs
            // once, when enumeration of this lazy iterator first starts.
            var contas = Collection.Find(x => true).Project(x =>
                new {x.Id, x.Descricao, x.Ativo}).ToList();

            foreach (var saldoConta in saldosConta)
            {
                 // Balances whose account no longer exists are skipped rather than returned
                 // without a description.
                 if (contas.FirstOrDefault(x => x.Id.Equals(saldoConta.ContaReferencia)) == null)
                {
                    continue;
                }

                yield return
                    saldoConta.ComContaDescricao(contas.First(x => x.Id.Equals(saldoConta.ContaReferencia)).Descricao)
                        .ComContaAtivo(contas.First(x => x.Id.Equals(saldoConta.ContaReferencia)).Ativo);
            }
        }

        /// <summary>
        /// Materializes the base page so the same account instances can be filled in before they
        /// are returned.
        /// </summary>
        public override async Task<IPage<Conta>> Find(ISpecification<Conta> specification,
            string informacao, short pagina = 1, int tamanho = Int32.MaxValue,
            SortType pSort = SortType.None,
            Expression<Func<Conta, object>> pOrderBy = null)
        {
            var contas = (await base.Find(specification, informacao, pagina, tamanho, pSort, pOrderBy)).Lista.ToArray();

            Preencher(contas);

            // The new page is built from the requested page number and size plus the filled
            // accounts.
            return new Page<Conta>(pagina, tamanho, contas);
        }

        /// <summary>
        /// Only AgenciaBoleto accounts contribute keys, and each of the three sources is queried
        /// once for the whole batch instead of once per account.
        /// </summary>
        private void Preencher(params Conta[] contas)
        {
            var bancos = contas.OfType<AgenciaBoleto>().Select(x => x.BancoPessoaReferencia).ToArray();

            var codigosUnicosPlanoConta = contas.OfType<AgenciaBoleto>().Select(x => x.PlanoContaCodigoUnico).ToArray();
            var codigosUnicosCentroCusto = contas.OfType<AgenciaBoleto>().Select(x => x.CentroCustoCodigoUnico).ToArray();

            var bancosPessoas = _pessoaRepositoryRead.GetIn(x => x.Id, bancos);

            var planosConta = _planoContaRepositoryRead.GetByListCodigoUnico(codigosUnicosPlanoConta);
            var centroCustos = _centroCustoRepositoryRead.GetByListCodigoUnico(codigosUnicosCentroCusto);

            foreach (var conta in contas)
            {
                // Other account types read a null reference through the null-conditional and are
                // left unchanged.
                if (bancosPessoas.FirstOrDefault(x => x.Id == conta.To<AgenciaBoleto>()?.BancoPessoaReferencia).IsNotNull())
                {
                    conta.To<AgenciaBoleto>()
                        .SetarBancoPessoa(
                            bancosPessoas.FirstOrDefault(
                                x => x.Id == conta.To<AgenciaBoleto>()?.BancoPessoaReferencia));
                }

                // First finds the tree that contains the unique code, then takes the node for that
                // code from it with Obter.
                var planoConta =
                    planosConta.FirstOrDefault(x => x.CodigosUnico.Contains(conta.To<AgenciaBoleto>()?.PlanoContaCodigoUnico))?
                        .Obter(conta.To<AgenciaBoleto>()?.PlanoContaCodigoUnico);

                // Plano de conta and centro de custo are set only when a match is found, so
                // existing values stay when the code is missing.
                if (planoConta.IsNotNull())
                {
                    conta.To<AgenciaBoleto>().SetarPlanoConta(planoConta);
                }

                var centroCusto =
                    centroCustos.FirstOrDefault(x => x.CodigosUnico.Contains(conta.To<AgenciaBoleto>()?.CentroCustoCodigoUnico))?
                        .Obter(conta.To<AgenciaBoleto>()?.CentroCustoCodigoUnico);

                if (centroCusto.IsNotNull())
                {
                    conta.To<AgenciaBoleto>().SetarCentroCusto(centroCusto);
                }
            }
        }

        public override Conta GetById(ObjectId id)
        {
            var conta = base.GetById(id);
            // Runs the same batch fill for a single account, so single reads and paged reads
            // return the same shape.
            Preencher(conta);
            return conta;
        }
    }
}
