/*
 * Settles installments from a bank statement by reusing the base settlement loop. Each full or
 * partial settlement goes to the parcel's bank-statement variant, and deducting interest and fine
 * is always passed as false.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class QuitacaoComExtratoBancario : QuitacaoParcelas
    {
        #region Construtores

        /// <summary>
        /// The base constructor still requires a non-empty list of parcels, each in the Pendente
        /// situation.
        /// </summary>
        public QuitacaoComExtratoBancario(IEnumerable<Parcela> parcelasPendentes, decimal valor, TipoOperacao tipoOperacao, EspeciePagamento especie, Conta conta, DateTime data, DateTime vencimentoProximaParcela, Pessoa empresa, string nomeUsuario) 
            : base(parcelasPendentes, valor, tipoOperacao, especie, conta, data, vencimentoProximaParcela, empresa, nomeUsuario, false, false)
        {
            
        }

        public QuitacaoComExtratoBancario()
        {
            ConstructorBase();
        }

        #endregion

        #region Comportamentos

        public override void Quitar(Parcela parcela)
        {
            parcela.QuitarComExtratoBancario(this);
        }

        /// <summary>
        /// Executar calls this only for the first parcel the remaining amount cannot fully cover.
        /// The callback supplies the order number for the parcel this returns.
        /// </summary>
        public override Parcela QuitarParcial(Parcela parcela, Func<Parcela, int> obterProximaOrdem)
        {
            return parcela.QuitarParcialComExtratoBancario(this, obterProximaOrdem(parcela));
        }

        #endregion
    }
}
