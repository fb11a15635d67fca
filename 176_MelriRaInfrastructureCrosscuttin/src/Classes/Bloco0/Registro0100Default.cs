/*
 * Holds the fields of record 0100 and turns them into one text line through Layout. NOME, CPF, CRC
 * and EMAIL check themselves inside their getters and append a message to the inherited Erros
 * collection when blank, so validation happens as a side effect of reading them, most often during
 * Layout. CPF and CNPJ are also passed to ValidadorCPFCNPJ, but only CPF is required. Layout reads
 * every field in a fixed order, so the messages are appended in that same order.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0100Default : Registro, IRegistro0100
    {
        private string _nome;
        private string _cpf;
        private string _crc;
        private string _cnpj;
        private string _email;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG {
            get { return "0100"; }
        }

        /// <summary>
        /// Returns the stored value even when it is blank, so a null name reaches Layout unchanged.
        /// Each read of a blank name appends another copy of the message, so two Layout calls
        /// record it twice.
        /// </summary>
        public virtual string NOME {
            get { 
                if (string.IsNullOrWhiteSpace(_nome))
                {
                    this.Erros.Add("Campo Nome não foi informado.");
                    return _nome;
                }

                return _nome;
            }
            set { _nome = value; }
        }
        /// <summary>
        /// A blank CPF yields string.Empty rather than the stored value. A non-blank but invalid
        /// CPF is still returned after its message is recorded, so Layout writes it anyway.
        /// </summary>
        public virtual string CPF {
            get { 
                if (string.IsNullOrWhiteSpace(_cpf))
                {
                    this.Erros.Add("Campo CPF não foi informado.");
                    return string.Empty;
                }

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cpf))
                {
                    this.Erros.Add("Campo CPF inválido.");
                }
                
                return _cpf;
            }
            set { _cpf = value; }
        }
        /// <summary>
        /// Same pattern as NOME: a blank value is reported and then returned as stored, possibly
        /// null.
        /// </summary>
        public virtual string CRC {
            get
            {
                if (string.IsNullOrWhiteSpace(_crc))
                {
                    this.Erros.Add("Campo CRC não foi informado.");
                    return _crc;
                }

                return _crc;
            }
            set { _crc = value; }
        }
        /// <summary>
        /// Unlike CPF, a blank CNPJ is accepted silently and becomes string.Empty. Only a non-blank
        /// value is checked and reported when invalid.
        /// </summary>
        public virtual string CNPJ {
            get 
            { 
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    this.Erros.Add("Campo CNPJ inválido.");
                }

                return _cnpj; 
            }
            set { this._cnpj = value; }
        }
        public virtual string CEP { get; set; }
        public virtual string END { get; set; }
        public virtual string NUM { get; set; }
        public virtual string COMPL { get; set; }
        public virtual string BAIRRO { get; set; }
        public virtual string FONE { get; set; }
        public virtual string FAX { get; set; }
        public virtual string EMAIL {
            get
            {
                if (string.IsNullOrWhiteSpace(_email))
                {
                    this.Erros.Add("Campo E-mail não foi informado.");
                    return _email;
                }

                return _email;
            }
            set { _email = value; }
        }
        /// <summary>
        /// Nullable, and no getter check runs on it, so leaving it unset records no message.
        /// </summary>
        public virtual int? COD_MUN { get; set; }

        /// <summary>
        /// Concatenates REG and then each field through the numeric or alphanumeric formatter with
        /// its own width, in the fixed order that positions the fields on the line. It appends
        /// Formatos.Delimitador and trims the whole result. Because the checking getters run here,
        /// calling Layout is what fills Erros for this record.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + this.NOME.FormatarAlfanumericoEfdContribuicoes(100, true)
                + this.CPF.FormatarNumericoEfdContribuicoes(11, true)
                + this.CRC.FormatarAlfanumericoEfdContribuicoes(15, true)
                + this.CNPJ.FormatarNumericoEfdContribuicoes(14, true)
                + this.CEP.FormatarNumericoEfdContribuicoes(8, true)
                + this.END.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.NUM.FormatarAlfanumericoEfdContribuicoes(0, true)
                + this.COMPL.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.BAIRRO.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.FONE.FormatarAlfanumericoEfdContribuicoes(10, true)
                + this.FAX.FormatarAlfanumericoEfdContribuicoes(10, true)
                + this.EMAIL.FormatarAlfanumericoEfdContribuicoes(255, false)
                + this.COD_MUN.FormatarNumericoEfdContribuicoes(7)
                + Formatos.Delimitador).Trim();
        }
    }
}
