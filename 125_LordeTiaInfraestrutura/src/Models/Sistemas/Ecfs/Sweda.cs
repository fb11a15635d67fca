/*
 * Defaults to MarcaEcf.Sweda and to the file that Sistema.Instalar passes to Descompactar for this
 * brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Sweda : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Sweda;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0009.CAB";
    }
}
