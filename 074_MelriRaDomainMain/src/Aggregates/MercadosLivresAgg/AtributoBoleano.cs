/*
 * Boolean attribute kind that adds a true/false Valor to the base id and title; AtributoFactory
 * builds it when its boolean flag is the first set flag in its order.
 */
namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class AtributoBoleano : Atributo
    {
        public virtual bool Valor { get; protected set; }

        public AtributoBoleano()
        {
        }

        public AtributoBoleano(string valueId, string titulo, bool valor) : base(valueId, titulo)
        {
            Valor = valor;
        }
    }
}
