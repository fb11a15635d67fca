/*
 * Two options, Sintegra as 0 and SpedFiscal as 1, without Descriptions.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoConvenioEcfVendasNoPeriodo
    {
        Sintegra,
        SpedFiscal
    }
}
