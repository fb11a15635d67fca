/*
 * Base input contract exposing the integer session number every pointer-level SAT call takes
 * first.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatNumeroSessao
    {
        int NumeroSessao { get; }
    }
}
