/*
 * Sets Buffer to 1000000 for every scale file class built on it.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca
{
    public class BalancaArquivoDefault : ArquivoDefault
    {
        public override int Buffer => 1000000;
    }
}
