/*
 * Defaults to MarcaEcf.Daruma and to the file that Sistema.Instalar passes to Descompactar for
 * this brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Daruma : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Daruma;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0005.CAB";
    }
}
