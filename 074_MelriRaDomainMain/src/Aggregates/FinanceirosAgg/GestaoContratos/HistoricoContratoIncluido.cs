/*
 * Records a contract inclusion. The base constructor stamps it with today's date and the given
 * user, and ObterHistorico renders it as one line.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class HistoricoContratoIncluido: HistoricoContrato
    {
        public HistoricoContratoIncluido(string nomeUsuario) : base(nomeUsuario)
        {
        }

        public override string ObterHistorico()
        {
            // The date is formatted with the current culture's date separator. The user name is
            // inserted as given, and null becomes empty text.
            return String.Format("Incluído - {0:dd/MM/yyyy} - Usuário: {1}.",
                                        Data.Date,
                                        NomeUsuario);
        }

        public HistoricoContratoIncluido()
        {
        }
    }
}
