/*
 * Note purpose codes: Normal is 1, Complementar 2, AjusteEstorno 3, and DevolucaoRetorno jumps to
 * 6.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum FinalidadeNota
    {
        Normal = 1,
        Complementar,
        AjusteEstorno,
        DevolucaoRetorno = 6
    }
}
