/*
 * Byte-array option value; no constructor here sets Valor, so it stays null unless a subclass
 * assigns it.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos {
    public class Byte : Tipo {
        public virtual byte[] Valor { get; protected set; }
    }
}
