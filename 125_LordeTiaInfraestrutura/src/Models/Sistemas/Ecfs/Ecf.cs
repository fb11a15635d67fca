/*
 * Base pairing a MarcaEcf with a file name; Sistema creates its subclasses by enum member name.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Ecf
    {
        public virtual MarcaEcf MarcaEcf { get; set; }
        public virtual string NomeArquivoInstalacao { get; set; }
    }
}
