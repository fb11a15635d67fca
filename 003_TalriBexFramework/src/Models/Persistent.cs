/*
 * Pairs a value with an integer identifier. The single-argument constructor leaves Identificador
 * at zero.
 */
namespace TalriBex.Framework.Models
{
    public class Persistent<T>
    {
        public Persistent(T obj) => Obj = obj;

        public Persistent(int identificador, T obj)
        {
            Identificador = identificador;
            Obj = obj;
        }

        public int Identificador { get; private set; }

        public T Obj { get; private set; }
    }
}
