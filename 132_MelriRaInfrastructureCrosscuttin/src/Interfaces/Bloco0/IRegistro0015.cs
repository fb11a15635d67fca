/*
 * Contract for 0015 entries, which repeat in a list on 0001 and pair a UF_ST with an IE_ST.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0
{
    public interface IRegistro0015 : IRegistro
    {
        string UF_ST { get; set; }

        string IE_ST { get; set; }
    }
}
