/*
 * Edit entry that keeps a reference to a Cheque and prints a single line with the date and user,
 * without an observation.
 */
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class HistoricoChequeEditado : HistoricoCheque
    {
       
        public virtual Cheque ChequeHistorico { get; protected set; }

        public override string ObterHistorico()
        {
            // Only Data's date part and NomeUsuario appear; ChequeHistorico is not used in the
            // text.
            return string.Format("Editado em {0:dd/MM/yyyy} - Usuário: {1}.", Data.Date, NomeUsuario);
        }

        #region Contrutores

        public HistoricoChequeEditado()
        {

        }


        #endregion
    }
}
