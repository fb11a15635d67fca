/*
 * Abstract base for the attribute variants, holding the ValueId and Titulo they share; subclasses
 * set both through the protected constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public abstract class Atributo
    {
        public Atributo()
        {
        }

        protected Atributo(string valueId, string titulo)
        {
            ValueId = valueId;
            Titulo = titulo;
        }

        public virtual string ValueId { get; protected set; }

        public virtual string Titulo { get; protected set; }
    }
}
