/*
 * Builds the mandatory N3 line, which carries an executable file name and its MD5 authentication
 * code as fixed-width text.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroN3 : Registro, IRegistroN3
    {
        public override string REG
        {
            get { return "N3"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public string NomeDoArquivoExecutavel { get; set; }

        public string CodigoDeAutenticacaoMd5 { get; set; }

        /// <summary>
        /// The name is padded to 50 characters and the code to 32, the length of an MD5 digest
        /// written in hexadecimal. Each padded column then passes through RemoverAcentos, and the
        /// two columns follow the two-letter code.
        /// </summary>
        public override string Layout()
        {
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                   Formatos.FormatarAlfanumericoPafEcf(NomeDoArquivoExecutavel, 50, true).RemoverAcentos(false) +
                   Formatos.FormatarAlfanumericoPafEcf(CodigoDeAutenticacaoMd5, 32, true).RemoverAcentos(false);
        }
    }
}
