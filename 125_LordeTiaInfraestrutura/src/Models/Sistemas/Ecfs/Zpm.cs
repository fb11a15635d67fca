/*
 * Defaults to MarcaEcf.Zpm and to the file that Sistema.Instalar passes to Descompactar for this
 * brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Zpm : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Zpm;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0010.CAB";
    }
}
