/*
 * Records a contract edit. The base constructor stamps it with today's date, and ObterHistorico
 * renders it as a single line.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class HistoricoContratoEditado: HistoricoContrato
    {
        public HistoricoContratoEditado(string nomeUsuario) : base(nomeUsuario)
        {
        }

        public override string ObterHistorico()
        {
            // In the dd/MM/yyyy format, day and month are padded to two digits, and each '/' is
            // replaced by the current culture's date separator.
            return String.Format("Editado - {0:dd/MM/yyyy} - Usuário: {1}.",
                                 Data.Date,
                                 NomeUsuario);
        }

        public HistoricoContratoEditado()
        {
        }
    }
}
