/*
 * Installment-payoff entry that prints the inherited date and user, then the observation on a
 * second line.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class HistoricoChequeParcelaQuitada : HistoricoCheque
    {
        public virtual string Observacao { get; protected set; }

        public override string ObterHistorico()
        {
            // The "\n" splits the text into two lines, the same layout the compensated and
            // deactivated entries use.
            return string.Format("Parcela quitada em {0:dd/MM/yyyy} - Usuário: {1}.\n", Data.Date, NomeUsuario) +
                   string.Format("Observação: {0}", Observacao);
        }

        #region Contrutores

        public HistoricoChequeParcelaQuitada()
        {

        }

        #endregion
    }
}
