/*
 * Defaults to MarcaEcf.Epson and to the file that Sistema.Instalar passes to Descompactar for this
 * brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Epson : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Epson;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0006.CAB";
    }
}
