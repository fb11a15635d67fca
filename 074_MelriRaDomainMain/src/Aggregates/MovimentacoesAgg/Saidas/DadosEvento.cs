/*
 * Holds an event's id, description and start and end dates, assembled fluently: Criar returns an
 * empty instance, each Com method sets one value on that same instance and returns it for
 * chaining, and Build copies the current values into a new, separate instance. Later Com calls on
 * the builder leave an already built instance unchanged.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class DadosEvento
    {
        protected DadosEvento(string idEvento, string descricaoEvento, DateTime dataInicial, DateTime dataFinal)
        {
            IdEvento = idEvento;
            DescricaoEvento = descricaoEvento;
            DataInicial = dataInicial;
            DataFinal = dataFinal;
        }

        public virtual string IdEvento { get; protected set; }
        public virtual string DescricaoEvento { get; protected set; }
        public virtual DateTime DataInicial { get; protected set; }
        public virtual DateTime DataFinal { get; protected set; }

        private DadosEvento()
        {
        }

        /// <summary>
        /// Nothing is set here, so until a Com call sets them the strings are null and both dates
        /// are DateTime.MinValue.
        /// </summary>
        public static DadosEvento Criar()
        {
            return new DadosEvento();
        }

        public virtual DadosEvento ComIdEvento(string idEvento)
        {
            IdEvento = idEvento;
            return this;
        }

        public virtual DadosEvento ComDescricao(string descricao)
        {
            DescricaoEvento = descricao;
            return this;
        }

        public virtual DadosEvento ComDataInicial(DateTime dataInicial)
        {
            DataInicial = dataInicial;
            return this;
        }

        public virtual DadosEvento ComDataFinal(DateTime dataFinal)
        {
            DataFinal = dataFinal;
            return this;
        }

        /// <summary>
        /// No check is made, so a DataFinal earlier than DataInicial or null strings pass through
        /// as given.
        /// </summary>
        public virtual DadosEvento Build()
        {
            return new DadosEvento(IdEvento, DescricaoEvento, DataInicial, DataFinal);
        }
    }
}
