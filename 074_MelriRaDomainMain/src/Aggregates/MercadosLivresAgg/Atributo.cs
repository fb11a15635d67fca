/*
 * Abstract base for the attribute kinds, holding the value id and title that each subclass passes
 * up through the protected constructor; the parameterless constructor leaves both null.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    // https://developers.mercadolivre.com.br/pt_br/catalogo-produtos#Get-atributos-de-uma-categoria
    public abstract class Atributo
    {
        public virtual string ValueId { get; protected set; }

        public virtual string Titulo { get; protected set; }

        public Atributo() 
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Atributo(string valueId, string titulo)
        {
            ValueId = valueId;
            Titulo = titulo;
        }
    }
}
