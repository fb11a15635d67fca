/*
 * Boolean option value whose title is passed to Tipo; Valor is fixed at construction and stays
 * false when no value is given.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos {
    public class Boleano : Tipo {
        public Boleano(bool valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        public Boleano(string titulo)
            : base(titulo)
        {
        }

        public Boleano()
        {
        }

        public virtual bool Valor { get; protected set; }
    }
}
