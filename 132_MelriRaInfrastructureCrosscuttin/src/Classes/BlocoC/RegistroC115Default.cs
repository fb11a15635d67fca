/*
 * Holds a collection party and a delivery party for a C115 record and writes them as one delimited
 * line through Layout. Each party has a CNPJ or a CPF, an IE value and a municipality code. For
 * the same party, the CNPJ and CPF are mutually exclusive on output: when the CNPJ is filled, the
 * CPF getter returns empty. Non-blank numbers are checked with ValidadorCPFCNPJ.ValidarCpfCnpj,
 * and a failure appends a message to Erros without dropping the value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC115Default : Registro, IRegistroC115
    {
        private string _cnpjCol;
        private string _cpfCol;
        private string _cnpjEntg;
        private string _cpfEntg;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C115"; }
        }

        public virtual TipoDeTransporte IND_CARGA { get; set; }

        public virtual string CNPJ_COL
        {
            get
            {
                // A blank CNPJ is optional: it returns empty with no validation and no message.
                if (string.IsNullOrWhiteSpace(_cnpjCol))
                    return string.Empty;

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjCol))
                    Erros.Add("Campo CNPJ inválido.");

                return _cnpjCol;
            }
            set { _cnpjCol = value; }
        }

        public virtual string IE_COL { get; set; }

        public virtual string CPF_COL
        {
            get
            {
                // The CNPJ wins. Example: with _cnpjCol and _cpfCol both set, CPF_COL returns
                // empty, so only the CNPJ reaches the output.
                if (!string.IsNullOrWhiteSpace(_cnpjCol))
                    return string.Empty;

                // A blank CPF is also optional, so a party with neither number produces no
                // message.
                if (string.IsNullOrWhiteSpace(_cpfCol))
                    return string.Empty;

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpfCol))
                    Erros.Add("Campo CPF inválido.");

                return _cpfCol;
            }
            set { _cpfCol = value; }
        }

        public virtual int? COD_MUN_COL { get; set; }

        public virtual string CNPJ_ENTG
        {
            get
            {
                // Follows the same rule as the collection CNPJ: a blank value returns empty, and
                // any other value is validated.
                if (string.IsNullOrWhiteSpace(_cnpjEntg))
                    return string.Empty;

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpjEntg))
                    Erros.Add("Campo CNPJ inválido.");

                return _cnpjEntg;
            }
            set { _cnpjEntg = value; }
        }

        public virtual string IE_ENTG { get; set; }

        public virtual string CPF_ENTG
        {
            get
            {
                // Follows the same precedence as CPF_COL: a filled delivery CNPJ hides the
                // delivery CPF.
                if (!string.IsNullOrWhiteSpace(_cnpjEntg))
                    return string.Empty;

                if (string.IsNullOrWhiteSpace(_cpfEntg))
                    return string.Empty;

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpfEntg))
                    Erros.Add("Campo CPF inválido.");

                return _cpfEntg;
            }
            set { _cpfEntg = value; }
        }

        public virtual int? COD_MUN_ENTG { get; set; }

        public override string Layout()
        {
            // IND_CARGA is written as its integer, and the nullable municipality codes are passed
            // to the formatter as int?.
            var registro =
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal((int)IND_CARGA, 1) +
                Formatos.FormatarAlfanumericoSpedFiscal(CNPJ_COL, 14, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(IE_COL, 14, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF_COL, 11, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MUN_COL, 7) +
                Formatos.FormatarAlfanumericoSpedFiscal(CNPJ_ENTG, 14, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(IE_ENTG, 14, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF_ENTG, 11, true, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MUN_ENTG, 7);

            return (registro + Formatos.Delimitador).Trim();
        }
    }
}
