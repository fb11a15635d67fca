/*
 * Represents the opening record of block 0 and renders it as one delimited line. Layout reads each
 * field through its property, and several getters check the stored value and add a message to
 * Erros as they return it, so validation happens while the line is built rather than when values
 * are set. Contador adds the line count of the Registro0001 subtree to the base count, which needs
 * CriarRegistro0001 or an assignment to Registro0001 first. NUM_REC_ANTERIOR depends on
 * TIPO_ESCRIT, and DT_FIN is checked against DT_INI, so each of those pairs should be set before
 * Layout runs.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Validation;

    public class Registro0000Default : NetFramework.File.Registro, IRegistro0000
    {
        #region Classe com campos privados

        /// <summary>
        /// Kept for every file type, but only surfaced by NUM_REC_ANTERIOR when TIPO_ESCRIT is
        /// ArquivoRetificador.
        /// </summary>
        private string _numRecAnterior;
        private DateTime _dtIni;
        private DateTime _dtFin;
        private string _nome;
        private string _cnpj;
        private string _uf;
        private int _codMun;
        private Finalidade _tipoEscrit;
        private IndicadorDeSituacaoEspecial? _indSitEsp;

        #endregion

        #region Base Members

        #region Ocorrencia

        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        #endregion

        #region REG

        public override string REG
        {
            get { return "0000"; }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Fields are concatenated in a fixed order with the widths given, ending with
        /// Formatos.Delimitador. Each call reads the validating getters again, so calling Layout
        /// twice calls Erros.Add again for every failing field.
        /// </summary>
        public override string Layout()
        {
            var layout =
                string.Empty +
                //Registro
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                //Cod Versão
                Formatos.FormatarNumericoEfdContribuicoes(COD_VER, 3, true) + 
                //Tipo de Escrituração
                Formatos.FormatarNumericoEfdContribuicoes((int) TIPO_ESCRIT, 1) + 
                //Indicador de Situação Especial
                (IND_SIT_ESP != IndicadorDeSituacaoEspecial.Nenhum
                     ? Formatos.FormatarAlfanumericoEfdContribuicoes((int?) IND_SIT_ESP, 1)
                     : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1, true)) +
                //Número do Recibo Anterior
                Formatos.FormatarAlfanumericoEfdContribuicoes(NUM_REC_ANTERIOR, 41, true) + 
                //Data Inicial
                Formatos.FormatarDataEfdContribuicoes (DT_INI) + 
                //Data Final
                Formatos.FormatarDataEfdContribuicoes(DT_FIN) +
                //Nome
                Formatos.FormatarAlfanumericoEfdContribuicoes(NOME, 100, true) +
                //CNPJ
                Formatos.FormatarNumericoEfdContribuicoes(CNPJ, 14, true) +
                //UF
                Formatos.FormatarAlfanumericoEfdContribuicoes(UF, 2, true).ToUpper() + 
                //Código do Município
                Formatos.FormatarNumericoEfdContribuicoes(COD_MUN, 7) + 
                //Suframa
                Formatos.FormatarAlfanumericoEfdContribuicoes(SUFRAMA, 9, true) +
                //Natureza PJ
                Formatos.FormatarAlfanumericoEfdContribuicoes((int)IND_NAT_PJ, 2, Direcao.Esquerda, '0') + 
                //Indicador de Atividade Preponderante 
                Formatos.FormatarNumericoEfdContribuicoes((int) IND_ATIV, 1) +
                //Delimitador
                Formatos.Delimitador;

            // Trim removes only leading and trailing whitespace; padding inside the line stays as
            // formatted.
            return layout.Trim();
        }

        #endregion

        #region Contador

        /// <summary>
        /// Throws NullReferenceException while Registro0001 is null, unlike Registro0001's own
        /// Contador, which treats null children as zero.
        /// </summary>
        public override int Contador
        {
            get
            {
                return
                    base.Contador +
                    Registro0001.Contador;
            }
        }

        #endregion

        #endregion

        #region IRegistro0000 Members

        #region COD_VER

        public virtual string COD_VER { get; set; }

        #endregion

        #region TIPO_ESCRIT

        public virtual Finalidade TIPO_ESCRIT 
        {
            get
            {
                return _tipoEscrit;
            }
            set
            {
                _tipoEscrit = value;
            }
        }

        #endregion

        #region IND_SIT_ESP

        public virtual IndicadorDeSituacaoEspecial? IND_SIT_ESP 
        {
            get
            {
                // An explicit Nenhum is reported as null, so readers cannot tell an unset
                // indicator from one set to Nenhum; Layout formats the value as a nullable int of
                // width 1.
                return _indSitEsp == IndicadorDeSituacaoEspecial.Nenhum ? null : _indSitEsp;
            }
            set
            {
                _indSitEsp = value;
            }
        }

        #endregion

        #region NUM_REC_ANTERIOR

        public virtual string NUM_REC_ANTERIOR
        {
            get
            {
                // A receipt number set on a non-rectifying file is suppressed: for any other
                // TIPO_ESCRIT the getter returns null, and that null is what Layout passes to the
                // 41-wide field.
                return _tipoEscrit == Finalidade.ArquivoRetificador ? _numRecAnterior : null;
            }
            set
            {
                _numRecAnterior = value;
            }
        }

        #endregion

        #region DT_INI

        public virtual DateTime DT_INI 
        {
            get
            {
                return _dtIni;
            }
            set
            {
                _dtIni = value;
            }
        }

        #endregion

        #region DT_FIN

        public virtual DateTime DT_FIN 
        {
            get
            {
                // Only month and year are compared, and only as a warning, since the value is
                // still returned. Example: a start in month 3 and an end in month 4 of the same
                // year add the message, while a start after the end within one month adds none.
                if(_dtIni.Month != _dtFin.Month || _dtIni.Year != _dtFin.Year)
                {
                    Erros.Add("Data Inicial e Final devem pertencer ao mesmo ano/mês.");
                }

                return _dtFin;
            }
            set
            {
                _dtFin = value;
            }
        }

        #endregion

        #region NOME

        public virtual string NOME 
        {
            get
            {
                // Whitespace-only names count as missing; the value is still returned unchanged
                // for formatting at width 100.
                if (string.IsNullOrWhiteSpace(_nome))
                    Erros.Add("Campo Nome não foi informado.");

                return _nome;
            }
            set
            {
                _nome = value;
            }
        }

        #endregion
        
        #region CNPJ

        public virtual string CNPJ 
        {
            get
            {
                // Returning string.Empty here skips the validator, so a missing CNPJ produces one
                // message, not two.
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    Erros.Add("Campo CNPJ não foi informado.");

                    return string.Empty;
                }

                // An invalid CNPJ is still returned and written into the line; the message in
                // Erros is the only signal.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                    Erros.Add("Campo CNPJ inválido.");

                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }

        #endregion

        #region UF

        /// <summary>
        /// Layout uppercases this field after formatting it at width 2, so lower-case input is
        /// written in upper case.
        /// </summary>
        public virtual string UF 
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_uf))
                    Erros.Add("Campo Sigla da unidade da federação não foi informado.");

                return _uf;
            }
            set
            {
                _uf = value;
            }
        }

        #endregion

        #region COD_MUN

        public virtual int COD_MUN 
        {
            get
            {
                // Zero stands for not informed, since an int cannot be null; the zero is still
                // returned and written in the 7-wide field.
                if (_codMun == 0)
                    Erros.Add("Campo Código do município não foi informado.");

                return _codMun;
            }
            set
            {
                _codMun = value;
            }
        }

        #endregion

        #region SUFRAMA

        public virtual string SUFRAMA { get; set; }

        #endregion

        #region IND_NAT_PJ

        /// <summary>
        /// Layout writes the enum's integer value through the overload that takes Direcao.Esquerda
        /// and '0' with width 2.
        /// </summary>
        public virtual IndicadorNaturezaPessoaJuridica IND_NAT_PJ { get; set; }

        #endregion

        #region IND_ATIV

        public virtual AtividadePreponderante IND_ATIV {get;set;}

        #endregion

        #region Registro0001

        public virtual IRegistro0001 Registro0001 { get; set; }

        /// <summary>
        /// Replaces any existing Registro0001, discarding the records already added to it and their
        /// share of Contador.
        /// </summary>
        public virtual void CriarRegistro0001()
        {
            Registro0001 = new Registro0001Default();
        }

        #endregion

        #endregion
    }
}
