/*
 * Contract for 0400 entries, implemented by Registro0400Default and tested by ContemRegistro0400
 * via COD_NAT.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0400 : IRegistro
    {
        string COD_NAT { get; set; }

        string DESCR_NAT { get; set; }
    }
}
