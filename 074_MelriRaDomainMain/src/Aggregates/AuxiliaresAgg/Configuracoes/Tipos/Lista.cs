/*
 * Untyped collection option value whose title is passed to Tipo; Valor keeps the given IEnumerable
 * reference, so later changes to that collection show through, and it is null when none is
 * supplied.
 */
using System.Collections;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos {
    public class Lista : Tipo {
        public Lista(IEnumerable valor, string titulo)
            : base(titulo)
        {
            this.Valor = valor;
        }

        public Lista(string titulo)
            : base(titulo)
        {
        }

        public Lista()
        {
        }

        public virtual IEnumerable Valor { get; protected set; }
    }
}
