/*
 * Carries only the issuer's Crt, as an integer.
 */
namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Emitente
    {
        public Emitente() { }

        public int Crt { get; set; }
    }
}
