/*
 * Defaults to MarcaEcf.Elgin and to the file that Sistema.Instalar passes to Descompactar for this
 * brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Elgin : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Elgin;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0007.CAB";
    }
}
