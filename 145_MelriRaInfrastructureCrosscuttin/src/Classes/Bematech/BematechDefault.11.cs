/*
 * Defines the codes for the kinds of file the device can generate.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        public enum TipoGeracaoArquivoMfd
        {
            Mf = 0,
            Mfd = 1,
            Tdm = 2
        }
    }
}
