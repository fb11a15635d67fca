/*
 * Text attribute kind storing a string Valor next to the inherited id and title; the parameterless
 * constructor leaves all three null.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class AtributoTexto : Atributo
    {
        public virtual string Valor { get; protected set; }

        public AtributoTexto()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AtributoTexto(string valueId, string titulo, string valor) : base(valueId, titulo)
        {
            Valor = valor;
        }
    }
}
