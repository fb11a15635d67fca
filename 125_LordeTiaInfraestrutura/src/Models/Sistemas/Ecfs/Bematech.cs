/*
 * Defaults to MarcaEcf.Bematech and to the file that Sistema.Instalar passes to Descompactar for
 * this brand.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Bematech : Ecf
    {
        public override MarcaEcf MarcaEcf { get; set; } = MarcaEcf.Bematech;

        public override string NomeArquivoInstalacao { get; set; } = "DATA0004.CAB";
    }
}
