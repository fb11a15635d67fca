/*
 * Formats a cancellation entry as two lines of text: the date and user on the first, and the
 * observation on the second.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class HistoricoContratoCancelado: HistoricoContrato
    {
        public virtual String Observacao { get; protected set; }

        public override string ObterHistorico()
        {
            // The \n separates the date/user line from the observation. A null Observacao or
            // NomeUsuario is formatted as empty text.
            return "Cancelado - " + String.Format("{0:dd/MM/yyyy} - Usuário: {1}.\n",Data.Date,NomeUsuario)+
                   String.Format("Observação: {0}",Observacao);
        }

        public HistoricoContratoCancelado()
        {
        }
    }
}
