/*
 * Base type for contract history entries. Subclasses turn the stored date and user name into one
 * line of text through ObterHistorico.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public abstract class HistoricoContrato
    {
        public virtual System.DateTime Data { get; protected set; }
        public virtual String NomeUsuario { get; protected set; }


        public abstract String ObterHistorico();

        protected HistoricoContrato(string nomeUsuario)
        {
            // DateTime.Today drops the time of day, so every entry built through this constructor
            // carries only a date.
            Data = DateTime.Today;
            NomeUsuario = nomeUsuario;
        }

        public HistoricoContrato()
        {
        }
    }
}
