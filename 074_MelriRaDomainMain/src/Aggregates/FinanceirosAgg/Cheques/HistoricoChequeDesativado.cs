/*
 * Deactivation entry whose text gives the inherited Data and user on one line and the observation
 * on the next.
 */
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class HistoricoChequeDesativado : HistoricoCheque
    {
        public virtual string Observacao { get; protected set; }

        public override string ObterHistorico()
        {
            return string.Format("Desativado em {0:dd/MM/yyyy} - Usuário: {1}.\n", Data.Date, NomeUsuario)
                    + string.Format("Observação: {0}", Observacao);
        }

        #region Contrutores

        /// <summary>
        /// The base constructor is not run with a user name here, so Data and NomeUsuario keep
        /// their defaults unless set later.
        /// </summary>
        public HistoricoChequeDesativado()
        {

        }


        #endregion
    }
}
