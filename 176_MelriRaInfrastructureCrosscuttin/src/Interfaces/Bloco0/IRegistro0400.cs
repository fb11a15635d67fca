/*
 * Contract for the 0400 record: settable COD_NAT and DESCR_NAT text.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0
{
    public interface IRegistro0400 : IRegistro
    {
        string COD_NAT { get; set; }
        string DESCR_NAT { get; set; }
    }
}
