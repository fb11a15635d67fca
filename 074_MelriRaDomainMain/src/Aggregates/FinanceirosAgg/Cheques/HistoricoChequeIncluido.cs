/*
 * Inclusion entry, the only subclass whose constructor passes a user name to the base, which
 * stamps Data with today's date.
 */
using System.ComponentModel.DataAnnotations;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public class HistoricoChequeIncluido : HistoricoCheque
    {
        public HistoricoChequeIncluido(string nomeUsuario)
            : base(nomeUsuario)
        {

        }

        public override string ObterHistorico()
        {
            return string.Format("Incluído em {0:dd/MM/yyyy} - Usuário: {1}.", Data.Date, NomeUsuario);
        }

        #region Contrutores

        /// <summary>
        /// Leaves Data at DateTime.MinValue and NomeUsuario null.
        /// </summary>
        public HistoricoChequeIncluido()
        {

        }


        #endregion


    }
}
