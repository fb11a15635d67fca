/*
 * Models record 0100, the accountant's identification and contact data, and renders it as one
 * delimited line. The property getters do the validation and add messages to the inherited Erros
 * collection. Layout reads every property in field order, so one call both builds the line and
 * gathers the errors. NOME, CPF, CRC and EMAIL are required, CNPJ is optional but checked when
 * present, and the address, phone and COD_MUN fields pass through unchecked.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0100Default : Registro, IRegistro0100
    {
        /// <summary>
        /// Backing fields for the properties whose getters check or normalize the value.
        /// </summary>
        private string _nome;
        private string _cpf;
        private string _crc;
        private string _cnpj;
        private string _email;

        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "0100";
        public virtual string NOME
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_nome))
                {
                    base.Erros.Add("Campo Nome não foi informado.");
                }

                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        /// <summary>
        /// CPF do contador.
        /// </summary>
        public virtual string CPF
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_cpf))
                {
                    // A missing CPF yields an empty string rather than null and skips the digit
                    // check, so only one message is recorded for it.
                    base.Erros.Add("Campo CPF não foi informado.");
                    return string.Empty;
                }

                // Only a present value reaches ValidarCpfCnpj. An invalid CPF is reported, but it
                // is still returned and written to the line.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpf))
                {
                    base.Erros.Add("Campo CPF inválido.");
                }

                return _cpf;
            }
            set
            {
                _cpf = value;
            }
        }

        /// <summary>
        /// CRC do contador.
        /// </summary>
        public virtual string CRC
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_crc))
                {
                    base.Erros.Add("Campo CRC não foi informado.");
                }

                return _crc;
            }
            set
            {
                _crc = value;
            }
        }

        /// <summary>
        /// CNPJ do escritório de contabilidade. Evitar CNPJ cadastrado como 00.000.000/0000-00.
        /// </summary>
        public virtual string CNPJ
        {
            get
            {
                // A blank CNPJ is allowed: no message is added and an empty string is returned, so
                // the field is written empty.
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }

                // A non-blank CNPJ goes through the same validator as CPF. On failure the message
                // is added and the value is still returned.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    base.Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }
        public virtual string CEP { get; set; }
        public virtual string END { get; set; }
        public virtual string NUM { get; set; }
        public virtual string COMPL { get; set; }
        public virtual string BAIRRO { get; set; }
        public virtual string FONE { get; set; }
        public virtual string FAX { get; set; }
        public virtual string EMAIL
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_email))
                {
                    base.Erros.Add("Campo E-mail não foi informado.");
                }

                return _email;
            }
            set
            {
                _email = value;
            }
        }
        public virtual int? COD_MUN { get; set; }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Widths by position: REG 4, NOME 100, CPF 11, CRC 15, CNPJ 14, CEP 8, END 60, NUM 10,
        /// COMPL 60, BAIRRO 60, FONE 11, FAX 11, EMAIL 255, COD_MUN 7. COD_MUN is passed as a
        /// nullable int.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Formatos.FormatarAlfanumericoSpedFiscal(NOME, 100) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF, 11) +
                Formatos.FormatarAlfanumericoSpedFiscal(CRC, 15) +
                Formatos.FormatarAlfanumericoSpedFiscal(CNPJ, 14) +
                Formatos.FormatarAlfanumericoSpedFiscal(CEP, 8) +
                Formatos.FormatarAlfanumericoSpedFiscal(END, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM, 10) +
                Formatos.FormatarAlfanumericoSpedFiscal(COMPL, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(BAIRRO, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(FONE, 11) +
                Formatos.FormatarAlfanumericoSpedFiscal(FAX, 11) +
                Formatos.FormatarAlfanumericoSpedFiscal(EMAIL, 255, false) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MUN, 7) +
                Formatos.Delimitador;

            return result.Trim();
        }

        #endregion
    }
}
