/*
 * Person-identification record with code Z1. Its Layout writes CNPJ as a numeric field and runs
 * the three text fields through HelperString.RemoverAcentos after formatting. RegistroZ2 inherits
 * this layout unchanged except for its code.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroZ1 : RegistroIdentificacaoPessoaBase
    {
        public RegistroZ1(string cnpj, string inscricaoEstadual, string inscricaoMunicipal, string razaoSocial)
            : base(cnpj, inscricaoEstadual, inscricaoMunicipal, razaoSocial)
        {
        }

        public override string REG => "Z1";

        /// <summary>
        /// This uses the same widths and steps as RegistroW1: 2, 14, 14, 14 and 50, with REG and
        /// CNPJ not stripped.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(InscricaoEstadual, 14, true), false) +
                HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(InscricaoMunicipal, 14, true), false) +
                HelperString.RemoverAcentos(Formatos.FormatarAlfanumericoPafEcf(RazaoSocial, 50, true), false);
        }
    }
}
