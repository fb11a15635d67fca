/*
 * Base class for the four price-lookup file types here; it fixes the inherited Buffer value at
 * 1000000.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta
{
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    public class ConsultaPrecoArquivoDefault : ArquivoDefault
    {
        public override int Buffer
        {
            get
            {
                return 1000000;
            }
        }
    }
}
