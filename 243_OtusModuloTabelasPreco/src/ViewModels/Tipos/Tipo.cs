/*
 * Base for the operation types offered in the combo: a numeric code and a display text.
 */
namespace Otus.Modulo.TabelasPreco.ViewModels.Tipos
{
    public abstract class Tipo
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
