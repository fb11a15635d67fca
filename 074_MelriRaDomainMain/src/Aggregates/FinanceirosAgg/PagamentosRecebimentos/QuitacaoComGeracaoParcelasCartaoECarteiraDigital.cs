/*
 * Settlement strategy that sends full and partial payment of a Parcela back to the Parcela's own
 * card and digital-wallet methods, passing itself as the source of the settlement data. The base
 * class holds the amounts, dates and parties. Each Parcela is then called with this instance and
 * reads what it needs from it.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class QuitacaoComGeracaoParcelasCartaoECarteiraDigital : QuitacaoParcelas
    {
        #region Construtor

        /// <summary>
        /// Forwards every argument to the base constructor and fixes its last two flags to false.
        /// </summary>
        public QuitacaoComGeracaoParcelasCartaoECarteiraDigital(
            IEnumerable<Parcela> parcelasPendentes,
            decimal valor,
            TipoOperacao tipoOperacao,
            EspeciePagamento especie,
            Conta conta,
            DateTime data,
            DateTime vencimentoProximaParcela,
            Pessoa empresa,
            string nomeUsuario)
            : base(parcelasPendentes, valor, tipoOperacao, especie, conta, data, vencimentoProximaParcela, empresa, nomeUsuario, false, false)
        {
        }

        public QuitacaoComGeracaoParcelasCartaoECarteiraDigital()
        {
        }
        #endregion

        #region Métodos

        public override void Quitar(Parcela parcela)
        {
            // Double dispatch: the Parcela does the settlement work and reads the data it needs
            // from this strategy instance.
            parcela.QuitarComGeracaoParcelasCartaoECarteiraDigital(this);
        }

        public override Parcela QuitarParcial(Parcela parcela, Func<Parcela, int> obterProximaOrdem)
        {
            // Calls obterProximaOrdem once, before the Parcela method runs, and passes the
            // resulting order number in. The new Parcela that method returns is handed straight
            // back to the caller.
            return parcela.QuitarParcialComGeracaoParcelasCartaoECarteiraDigital(this, obterProximaOrdem(parcela));
        }
        #endregion
    }
}
