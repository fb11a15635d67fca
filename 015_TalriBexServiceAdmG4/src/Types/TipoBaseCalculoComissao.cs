/*
 * Three base choices numbered zero to two; TotalBruto is the default value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoBaseCalculoComissao
    {
        TotalBruto = 0,
        Total = 1,
        TotalLiquido = 2,
    }
}
