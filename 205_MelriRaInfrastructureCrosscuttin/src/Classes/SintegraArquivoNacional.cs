/*
 * Specializes SintegraDefault so that each new instance starts with default type-10 and type-90
 * records.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class SintegraArquivoNacional : SintegraDefault
    {
        public SintegraArquivoNacional()
        {
            Registro10 = new Registro10Default();
            Registro90 = new Registro90Default();
        }
    }
}
