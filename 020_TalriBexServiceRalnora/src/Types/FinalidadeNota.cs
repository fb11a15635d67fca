/*
 * Purpose of a fiscal note; the numbering jumps from 3 to 6, so the values are not contiguous.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum FinalidadeNota
    {
        Normal = 1,
        Complementar = 2,
        AjusteEstorno = 3,
        DevolucaoRetorno = 6
    }
}
