/*
 * Carries a single integer, Ljc_tipotribut, as returned by IEmitenteService.ObterEmitente.
 */
namespace TalriBex.ServicesSic.Objects.Pessoas
{
    public class Emitente
    {
        public int Ljc_tipotribut { get; set; }
    }
}
