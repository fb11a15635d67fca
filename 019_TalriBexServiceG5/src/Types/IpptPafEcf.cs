/*
 * Codes goods made by the taxpayer itself as P and goods made by third parties as T.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IpptPafEcf
    {
        [Description("P")]
        MercadoriaManufaturadaPeloProprioContribuinte,
        [Description("T")]
        MercadoriaManufaturadaPorTerceiros
    }
}
