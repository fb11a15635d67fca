/*
 * Compensation entry whose text reports DataCompensacao rather than the inherited Data, followed
 * by the observation on a second line.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class HistoricoChequeCompensado : HistoricoCheque
    {
        public virtual DateTime DataCompensacao { get; protected set; }
        public virtual string Observacao { get; protected set; }

        public override string ObterHistorico()
        {
            // Both dates print as dd/MM/yyyy; a null Observacao or NomeUsuario is formatted as
            // empty text, so the line reads "Observação: " with nothing after it.
            return string.Format("Compensado em {0:dd/MM/yyyy} - Usuário: {1}.\n", DataCompensacao.Date, NomeUsuario) +
                   string.Format("Observação: {0}", Observacao);
        }

        #region Contrutores

        public HistoricoChequeCompensado()
        {

        }


        #endregion
    }
}
