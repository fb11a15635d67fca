/*
 * Fallback Ecf that Sistema assigns when creating the brand-named subclass fails. Sistema.Instalar
 * skips brand extraction for this type, and neither property has a default.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace LordeTia.Infraestrutura.Models.Sistemas.Ecfs
{
    public class Indefinida : Ecf
    {
        public override MarcaEcf MarcaEcf
        {
            get;
            set;
        }

        public override string NomeArquivoInstalacao
        {
            get;
            set;
        }
    }
}
