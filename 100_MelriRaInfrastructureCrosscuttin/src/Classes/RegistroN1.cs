/*
 * Writes the N1 line that identifies a party: the two-letter code and a 14-digit CNPJ, then state
 * and municipal registrations at 14 characters each and the company name at 50. Each alphanumeric
 * column passes through RemoverAcentos after padding. The fields it reads are not declared here
 * and reach it through its base class.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroN1 : RegistroIdentificacaoPessoaBase, IRegistroN1
    {
        public override string REG
        {
            get { return "N1"; }
        }

        public override string Layout()
        {
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                   Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                   Formatos.FormatarAlfanumericoPafEcf(InscricaoEstadual, 14, true).RemoverAcentos(false) +
                   Formatos.FormatarAlfanumericoPafEcf(InscricaoMunicipal, 14, true).RemoverAcentos(false) +
                   Formatos.FormatarAlfanumericoPafEcf(RazaoSocial, 50, true).RemoverAcentos(false);
        }
    }
}
