using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    /// <summary>
    /// Define o histórico do cheque recebido que foi devolvido
    /// </summary>
    public class HistoricoChequeDevolvido : HistoricoCheque
    {
        #region Constructor
            /// <summary>
            /// Construtor utilizado para a persistência
            /// </summary>
            public HistoricoChequeDevolvido()
            {
            
            }
        #endregion

        #region Properties
            /// <summary>
            /// Data que o cheque foi devolvido
            /// </summary>
            public virtual DateTime DataDevolucao { get; protected set; }

            /// <summary>
            /// Observação relacionada a devolução
            /// </summary>
            public virtual String Observacao { get; protected set; }
        #endregion

        #region Methods
            /// <summary>
            /// Obtém o histórico de acordo com os dados desta classe
            /// </summary>
            /// <returns></returns>
            public override String ObterHistorico()
            {
                // The text has two lines: the date and user first, then the observation after a
                // line feed. A null Observacao formats as an empty value, not an exception. The
                // date is shown as day/month/year with the time dropped, so two returns on the
                // same day read alike.
                return String.Format("Devolvido em {0:dd/MM/yyyy} - Usuário: {1}.\n", this.DataDevolucao.Date, this.NomeUsuario) +
                       String.Format("Observação: {0}", this.Observacao);
            }
        #endregion
    }
}
