/*
 * Holds only a settable integer Crt; the constructor sets nothing.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Emitente
    {
        public int Crt { get; set; }

        public Emitente()
        {
        }
    }
}
