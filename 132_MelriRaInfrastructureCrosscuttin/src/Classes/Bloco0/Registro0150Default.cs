/*
 * Models record 0150, one participant identified by COD_PART, together with its child 0175
 * records, and renders the participant as a delimited line. Most checks depend on the country
 * code. CNPJ, CPF and COD_MUN are validated only when COD_PAIS is 1058, and for other countries
 * CNPJ and CPF are written empty. Getters report problems by adding to the inherited Erros
 * collection, so Layout both builds the line and gathers the messages. Child records are created
 * with CriarRegistro0175, attached with AdicionarRegistro0175 and counted in Contador.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco0
{
    public class Registro0150Default : Registro, IRegistro0150
    {
        #region Atributos

        /// <summary>
        /// Backing fields for the getters that check or normalize. The CNPJ, CPF and COD_MUN
        /// getters read _codPais directly, so their checks do not depend on the order in which the
        /// properties are read.
        /// </summary>
        private string _codPart;
        private string _nome;
        private int _codPais;
        private string _cnpj;
        private string _cpf;
        private string _end;
        private int? _codMun;
        private string _suframa;
        private string _compl;

        #endregion

        #region Construtores

        public Registro0150Default()
        {
            this.IniciarPropriedades();
        }

        /// <summary>
        /// Starts with an empty 0175 list so AdicionarRegistro0175 can add without a prior
        /// assignment.
        /// </summary>
        private void IniciarPropriedades()
        {
            this.Registro0175 = new List<IRegistro0175>();
        }

        #endregion

        #region Propriedades

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "0150";

        /// <summary>
        ///  COD_PART = Código de identificação da entidade (campo 01 do registro 0150);
        /// </summary>
        public virtual string COD_PART
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codPart))
                {
                    base.Erros.Add("Campo Código do participante não foi informado.");
                }

                return _codPart;
            }
            set
            {
                _codPart = value;
            }
        }

        /// <summary>
        /// NOME = Nome pessoal se pessoa física ou empresarial se pessoa jurídica;
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("03")]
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
        /// COD_PAIS = Código do país do participante, conforme a tabela indicada no item 3.2.1;
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("04")]
        public virtual int COD_PAIS
        {
            get
            {
                // Zero is the int default, so an unassigned country code is reported, and the
                // value 0 is still returned.
                if (_codPais.Equals(0))
                {
                    base.Erros.Add("Campo Código do país não foi informado.");
                }

                return _codPais;
            }
            set
            {
                _codPais = value;
            }
        }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("05")]
        public virtual string CNPJ
        {
            get
            {
                // For any country other than 1058, both CNPJ and CPF return empty with no checks,
                // even if values were set.
                if (_codPais != 1058)
                {
                    return string.Empty;
                }

                // The either-or rule is checked here and again in the CPF getter, so when both are
                // blank one Layout call records the message twice.
                if (string.IsNullOrWhiteSpace(_cnpj) && string.IsNullOrWhiteSpace(_cpf))
                {
                    base.Erros.Add("Um dos campos, CPF ou CNPJ, deverá ser informado.");
                }

                // A blank CNPJ is written empty so the CPF field can carry the identification
                // instead.
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    return string.Empty;
                }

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

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150).
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("06")]
        public virtual string CPF
        {
            get
            {
                if (_codPais != 1058)
                {
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(_cnpj) && string.IsNullOrWhiteSpace(_cpf))
                {
                    base.Erros.Add("Um dos campos, CPF ou CNPJ, deverá ser informado.");
                }

                // CNPJ takes precedence: when it is non-blank, the CPF field is written empty even
                // if a CPF was also set. Example: with country 1058 and both set, the CNPJ is
                // written and the CPF is left empty and not validated.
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
        /// Tem significado apenas se PAIS= 01058 (campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        public virtual string IE { get; set; }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150). Utilizar a Tabela de órgãos municipais, estaduais ou federais: Indicadores de UF.
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("08")]
        public virtual int? COD_MUN
        {
            get
            {
                // Only an explicit 0 triggers the message. A null code compares unequal to 0 under
                // Nullable<int>.Equals, so a missing COD_MUN passes and is written as it is.
                if (_codPais == 1058 && _codMun.Equals(0))
                {
                    base.Erros.Add("Campo Código do município não foi informado.");
                }

                return _codMun;
            }
            set
            {
                _codMun = value;
            }
        }

        /// <summary>
        ///  Somente para Pessoa jurídica (campo PAIS= 01058)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("09")]
        public virtual string SUFRAMA
        {
            get
            {
                // A null or whitespace-only SUFRAMA becomes an empty string; no value is ever
                // required.
                if (!string.IsNullOrWhiteSpace(_suframa))
                {
                    return _suframa;
                }

                return string.Empty;
            }
            set
            {
                _suframa = value;
            }
        }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("10")]
        public virtual string END
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_end))
                {
                    base.Erros.Add("Campo Endereço não foi informado.");
                }

                return _end;
            }
            set
            {
                _end = value;
            }
        }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("11")]
        public virtual string NUM { get; set; }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("12")]
        public virtual string COMPL
        {
            get
            {
                // Same handling as SUFRAMA: a blank COMPL becomes empty and is never reported.
                if (!string.IsNullOrWhiteSpace(_compl))
                {
                    return _compl;
                }

                return string.Empty;
            }
            set
            {
                _compl = value;
            }

        }

        /// <summary>
        /// Tem significado apenas se PAIS=01058(campo06 do registro 0150)
        /// </summary>
        [AtributoPropriedadeVisivel]
        [AtributoNumeroCampo("13")]
        public virtual string BAIRRO { get; set; }

        /// <summary>
        /// Built from the municipality code text through HelperString.CopiarTexto with length 2.
        /// Reading it goes through the COD_MUN getter and can add that getter's message; a null
        /// COD_MUN becomes an empty string before the call.
        /// </summary>
        public string UF => HelperString.CopiarTexto(COD_MUN.ToString(), 2);

        /// <summary>
        /// Registro 0175 desse registro pai é Alteração da Tabela de Cadastro do Participante
        /// </summary>
        public virtual List<IRegistro0175> Registro0175 { get; set; }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Registro 0175 desse registro pai é Alteração da Tabela de Cadastro do Participante
        /// </summary>
        public virtual IRegistro0175 CriarRegistro0175()
        {
            // Returns a detached record: it is not in Registro0175 and not counted until it is
            // passed to AdicionarRegistro0175.
            return new Registro0175Default();
        }

        /// <summary>
        /// Registro 0175 desse registro pai é Alteração da Tabela de Cadastro do Participante
        /// </summary>
        public virtual void AdicionarRegistro0175(IRegistro0175 registro0175)
        {
            // The list accepts duplicates, so the same instance added twice is counted twice in
            // Contador.
            Registro0175.Add(registro0175);
        }

        /// <summary>
        /// Widths by position: REG 4, COD_PART 60, NOME 100, COD_PAIS 5, CNPJ 14, CPF 11, IE 14,
        /// COD_MUN 7, SUFRAMA 9, END 60, NUM 10, COMPL 60, BAIRRO 60. Child 0175 records are not
        /// part of this line.
        /// </summary>
        public override string Layout()
        {
            string result = string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(REG, 4) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(NOME, 100) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_PAIS, 5) +
                Formatos.FormatarAlfanumericoSpedFiscal(CNPJ, 14) +
                Formatos.FormatarAlfanumericoSpedFiscal(CPF, 11) +
                Formatos.FormatarAlfanumericoSpedFiscal(IE, 14) +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MUN, 7) +
                Formatos.FormatarAlfanumericoSpedFiscal(SUFRAMA, 9) +
                Formatos.FormatarAlfanumericoSpedFiscal(END, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(NUM, 10) +
                Formatos.FormatarAlfanumericoSpedFiscal(COMPL, 60) +
                Formatos.FormatarAlfanumericoSpedFiscal(BAIRRO, 60) +
                Formatos.Delimitador;

            return result.Trim();
        }

        #endregion

        #region Propriedades de Retorno

        /// <summary>
        /// Adds each child's own Contador to this record's base count, and a null list counts as 0.
        /// Example: two attached children whose Contador is 1 each give base.Contador + 2.
        /// </summary>
        public override int Contador => base.Contador + (Registro0175?.Sum(r => r.Contador) ?? 0);

        #endregion
    }
}
