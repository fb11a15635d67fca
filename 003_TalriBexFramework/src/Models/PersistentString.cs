/*
 * Pairs a value with a string identifier; both are fixed at construction and cannot be set from
 * outside.
 */
namespace TalriBex.Framework.Models
{
    public class PersistentString<T>
    {
        public PersistentString(string identificador, T obj)
        {
            Identificador = identificador;
            Obj = obj;
        }

        public string Identificador { get; private set; }

        public T Obj { get; private set; }
    }
}
