/*
 * Abstract base for a cheque history entry: each subclass formats its own text through
 * ObterHistorico, and this class holds the shared date and user name.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    public abstract class HistoricoCheque
    {
        public abstract string ObterHistorico();

        /// <summary>
        /// Stays DateTime.MinValue unless the protected constructor, a subclass or a derived setter
        /// assigns it.
        /// </summary>
        public virtual DateTime Data { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }


        #region Contrutores

        public HistoricoCheque()
        {
        }

        protected HistoricoCheque(string nomeUsuario)
            : this()
        {
            NomeUsuario = nomeUsuario;
            // DateTime.Today carries only the local date, at midnight, so entries made on the same
            // day share one Data value.
            Data = DateTime.Today;
        }
        #endregion
    }
}
