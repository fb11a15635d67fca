using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques
{
    /// <summary>
    /// Define o histórico para o cheque recebido que foi repassado
    /// </summary>
    public class HistoricoChequeRepassado : HistoricoCheque
    {
        #region Constructor
            /// <summary>
            /// Construtor utilizado para a persistência
            /// </summary>
            public HistoricoChequeRepassado()
            {
            
            }
        #endregion

        #region Properties
            /// <summary>
            /// Data em que o cheque foi repassado
            /// </summary>
            public virtual DateTime DataRepasse { get; protected set; }

            /// <summary>
            /// Observação para o histórico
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
                // Unlike the returned-cheque history, this is a single line with the observation
                // before the user. A null Observacao leaves an empty gap between "informada:" and
                // the period. The date keeps only day/month/year, so the time of the transfer
                // never appears in the text.
                return String.Format("Repassado em {0:dd/MM/yyyy}. Observação informada: {1}. Usuário: {2}.",
                    this.DataRepasse.Date, this.Observacao, this.NomeUsuario);
            }
        #endregion
    }
}
