/*
 * Records a contract renewal, stamped with today's date and the user name, and renders it as a
 * single history line.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{

    public class HistoricoContratoRenovado: HistoricoContrato
    {
        public HistoricoContratoRenovado(string nomeUsuario) : base(nomeUsuario)
        {
        }

        public override string ObterHistorico()
        {
            // This uses the same layout as the other entries, differing only in the leading
            // "Renovado" label.
            return String.Format("Renovado - {0:dd/MM/yyyy} - Usuário: {1}.",Data.Date,NomeUsuario);
        }

        public HistoricoContratoRenovado()
        {
        }
    }
}
