/*
 * Tax code kind: Ncm (0), Nbs (1) or Lc116 (2).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum CodigoFiscalTributario
    {
        Ncm = 0,

        Nbs = 1,

        Lc116 = 2
    }
}
