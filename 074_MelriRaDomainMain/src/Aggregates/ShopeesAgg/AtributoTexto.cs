/*
 * Holds a text value and its unit; nothing here sets them, so both start null.
 */
namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class AtributoTexto : Atributo
    {
        public virtual string Valor { get; protected set; }
        public virtual string Unidade { get; protected set; }

        public AtributoTexto() { }
    }
}
