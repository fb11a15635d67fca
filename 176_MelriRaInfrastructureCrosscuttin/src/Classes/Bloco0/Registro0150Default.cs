/*
 * Holds one record 0150 entry and writes it as a single line. CNPJ and CPF act as one slot.
 * SetarCNPJCPF routes a document by its cleaned length, and the CPF getter yields string.Empty
 * whenever a CNPJ is stored, so Layout writes at most one of the two. COD_PART, NOME and COD_PAIS
 * record a message in Erros when read unset. The document numbers are checked with
 * ValidadorCPFCNPJ only when present, and a blank pair records nothing.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0150Default : Registro, IRegistro0150
    {
        private string _codPart;
        private string _nome;
        private int _codPais;
        private string _cnpj;
        private string _cpf;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional;}
        }

        public override string REG {
            get { return "0150"; }
        }

        /// <summary>
        /// A blank code is reported but returned as stored, possibly null.
        /// </summary>
        public virtual string COD_PART {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    this.Erros.Add("Campo Código do participante não foi informado.");
                    return _codPart;
                }

                return _codPart;
            }
            set { _codPart = value; }
        }

        public virtual string NOME {
            get
            {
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
        /// Zero, the default of an int, counts as not informed. Any other value passes without a
        /// message.
        /// </summary>
        public virtual int COD_PAIS {
            get
            {
                if (_codPais.Equals(0))
                {
                    this.Erros.Add("Campo Código do país não foi informado.");
                    return _codPais;
                }

                return _codPais;
            }
            set { _codPais = value; }
        }

        /// <summary>
        /// Looks at the length of the string returned by HelperString.RemoveCaracteresAlfanumerico.
        /// Exactly 11 stores the raw input, not the cleaned one, as CPF. Any other length, such as
        /// 14 or 10, stores it as CNPJ. The other field is left as it was, so a CNPJ set earlier
        /// still hides a CPF set now.
        /// </summary>
        public void SetarCNPJCPF(string cnpjCpf)
        {
            if (HelperString.RemoveCaracteresAlfanumerico(cnpjCpf).Length == 11)
            {
                this.CPF = cnpjCpf;
                return;
            }
            this.CNPJ = cnpjCpf;
        }

        /// <summary>
        /// A blank CNPJ is allowed and becomes string.Empty. A non-blank invalid one is reported
        /// and still returned.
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
            set { _cnpj = value; }
        }

        /// <summary>
        /// Checks _cnpj first, so a CPF stored alongside a CNPJ is neither validated nor written.
        /// Only when no CNPJ is present is a non-blank CPF checked.
        /// </summary>
        public virtual string CPF {
            get 
            {
                if (!string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(_cpf))
                {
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

        public virtual string IE { get; set; }
        /// <summary>
        /// Nullable and unchecked, so it can be left unset without any message.
        /// </summary>
        public virtual int? COD_MUN { get; set; }
        public virtual string SUFRAMA { get; set; }
        public virtual string END { get; set; }
        public virtual string NUM { get; set; }
        public virtual string COMPL { get; set; }
        public virtual string BAIRRO { get; set; }

        /// <summary>
        /// CNPJ is read before CPF, so a CNPJ message always comes before any CPF message. The
        /// fields are written in this fixed order, then Formatos.Delimitador is appended and the
        /// line is trimmed.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + this.COD_PART.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.NOME.FormatarAlfanumericoEfdContribuicoes(100, true)
                + this.COD_PAIS.FormatarNumericoEfdContribuicoes(5)
                + this.CNPJ.FormatarNumericoEfdContribuicoes(14, true) 
                + this.CPF.FormatarNumericoEfdContribuicoes(11, true) 
                + this.IE.FormatarAlfanumericoEfdContribuicoes(14, true)
                + this.COD_MUN.FormatarNumericoEfdContribuicoes(7)
                + this.SUFRAMA.FormatarAlfanumericoEfdContribuicoes(9, true)
                + this.END.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.NUM.FormatarAlfanumericoEfdContribuicoes(0, true)
                + this.COMPL.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.BAIRRO.FormatarAlfanumericoEfdContribuicoes(60, true)
                + Formatos.Delimitador).Trim();
        }
    }
}
