/*
 * Resolves a parcel history entry's stored codes and ids, inherited from HistoricoPersistencia,
 * into loaded cost center, chart-of-accounts, account, company and cheque objects by searching
 * caller-supplied collections. Preencher does the full resolution, while the two narrower methods
 * re-resolve only part of it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    public abstract class Historico : HistoricoPersistencia
    {
        #region | Propriedades |

        public virtual CentroCusto CentroCusto { get; private set; }
        public virtual PlanoConta PlanoConta { get; private set; }
        public virtual Conta Conta { get; private set; }
        public virtual Pessoa Empresa { get; private set; }

        #endregion

        public virtual void Preencher(IEnumerable<Pessoa> pessoas, IEnumerable<Conta> contas, IEnumerable<PlanoConta> planosConta, IEnumerable<CentroCusto> centrosCusto, IEnumerable<Cheque> cheques, Conta contaLivroCaixa)
        {
            // Picks the first cost center with any unique code equal to CentroCustoCodigoUnico,
            // then asks it for that code through Obter; with no match the property becomes null.
            CentroCusto = centrosCusto.FirstOrDefault(a => a.CodigosUnico.Any(codigo => codigo.Equals(CentroCustoCodigoUnico)))?.Obter(CentroCustoCodigoUnico);
            PlanoConta = planosConta.FirstOrDefault(a => a.CodigosUnico.Any(codigo => codigo.Equals(PlanoContaCodigoUnico)))?.Obter(PlanoContaCodigoUnico);
            Conta = contas.FirstOrDefault(a => a.Id.Equals(ContaReferencia));
            // When the referenced account is not in the list, the cash book account takes its
            // place and ContaReferencia is rewritten, so the stored reference changes too.
            if (Conta == null && contaLivroCaixa != null)
            {
                Conta = contaLivroCaixa;
                ContaReferencia = contaLivroCaixa.Id;
            }
            Empresa = pessoas.FirstOrDefault(a => a.Id.Equals(EmpresaReferencia));

            // A default or empty cheque reference leaves EspeciePagamento as it was. A referenced
            // cheque missing from the list also leaves it unchanged.
            if (!HelperObjectId.IsDefaultOrEmpty(ChequeReferencia))
            {
                var cheque = cheques.FirstOrDefault(a => a.Id.Equals(ChequeReferencia));
                if (cheque.IsNull())
                    return;
                EspeciePagamento = new EspeciePagamentoCheque(cheque);
            }
        }

        public virtual void PreencherPlanoContaCentroCusto(IEnumerable<PlanoConta> planosConta, IEnumerable<CentroCusto> centrosCusto)
        {
            CentroCusto = centrosCusto.FirstOrDefault(a => a.CodigosUnico.Any(codigo => codigo.Equals(CentroCustoCodigoUnico)))?.Obter(CentroCustoCodigoUnico);
            PlanoConta = planosConta.FirstOrDefault(a => a.CodigosUnico.Any(codigo => codigo.Equals(PlanoContaCodigoUnico)))?.Obter(PlanoContaCodigoUnico);
        }

        public virtual void PreencherConta(IEnumerable<Conta> contas)
        {
            // Unlike Preencher, there is no cash book fallback here, so an unmatched reference
            // leaves Conta null.
            Conta = contas.FirstOrDefault(a => a.Id.Equals(ContaReferencia));
        }

        /// <summary>
        /// The reversal amount is the full Valor, and subclasses may override it.
        /// </summary>
        public virtual decimal ObterValorEstorno() => Valor;
    }
}
