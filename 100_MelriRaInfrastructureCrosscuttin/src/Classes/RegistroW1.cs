/*
 * Person-identification record with code W1 that replaces the inherited layout. It writes CNPJ as
 * a numeric field and passes the three text fields through HelperString.RemoverAcentos after
 * formatting. RegistroW2 reuses this layout with its own code.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroW1 : RegistroIdentificacaoPessoaBase
    {
        public RegistroW1(string cnpj, string inscricaoEstadual, string inscricaoMunicipal, string razaoSocial)
            : base(cnpj, inscricaoEstadual, inscricaoMunicipal, razaoSocial)
        {
        }

        public override string REG => "W1";

        /// <summary>
        /// The widths are 2, 14, 14, 14 and 50. REG and CNPJ are written without accent stripping.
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
