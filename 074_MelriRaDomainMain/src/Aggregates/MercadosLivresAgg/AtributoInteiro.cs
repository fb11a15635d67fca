/*
 * Integer attribute kind adding an int Valor to the base id and title; AtributoFactory creates it
 * when the numeric flag is the first set flag in its order.
 */
namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class AtributoInteiro : Atributo
    {
        public virtual int Valor { get; protected set; }

        public AtributoInteiro()
        {
        }

        public AtributoInteiro(string valueId, string titulo, int valor) : base(valueId, titulo)
        {
            Valor = valor;
        }
    }
}
