/*
 * Date-time option value whose title is passed to Tipo; the constructors without valor leave Valor
 * at DateTime.MinValue, and it has no public setter.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos {
    public class DataHora : Tipo {
        public DataHora(DateTime valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        public DataHora(string titulo)
            : base(titulo)
        {
        }

        public DataHora()
        {
        }

        public virtual DateTime Valor { get; protected set; }
    }
}
