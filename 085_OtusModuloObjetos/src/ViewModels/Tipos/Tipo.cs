/*
 * Base for object type options, which pairs a numeric code with its display text.
 */
namespace Otus.Modulo.Objetos.ViewModels.Tipos
{
    public abstract class Tipo
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
    }
}
