/*
 * Carries a single settable string, Crt, with no behaviour of its own.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Emitente
    {
        public string Crt { get; set; }
    }
}
