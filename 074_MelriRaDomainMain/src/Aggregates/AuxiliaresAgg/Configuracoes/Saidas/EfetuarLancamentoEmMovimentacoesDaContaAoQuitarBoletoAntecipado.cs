/*
 * Boolean switch for whether settling a boleto early through the bank return also posts an entry
 * to the account's movements. The flag and a fixed label go to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado(bool valor)
            : base(valor, "Efetuar lançamento em movimentações da conta ao quitar boleto antecipado pelo retorno")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado()
        {
            // The parameterless route relies on Inicializar.
            Inicializar(this);
        }

        #endregion
    }
}
