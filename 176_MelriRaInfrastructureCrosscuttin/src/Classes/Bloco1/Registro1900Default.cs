/*
 * Represents one Registro1900 entry and renders its fields as a delimited line. Most fields are
 * plain properties, while CNPJ, COD_MOD and VL_TOT_REC check their stored value when read and add
 * messages to Erros, so the checks run every time Layout is called. The nullable int fields let
 * Layout receive null for values that were never supplied.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco1
{
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco1;
    using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Validation;

    public class Registro1900Default : NetFramework.File.Registro, IRegistro1900
    {
        #region Classe com campos privados

        private string _cnpj;
        private string _codMod;
        private decimal _vlTotRec;

        #endregion

        #region Base Members

        #region Ocorrencia

        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        #endregion

        #region REG

        public override string REG
        {
            get { return "1900"; }
        }

        #endregion

        #region Layout

        public override string Layout()
        {
            // The concatenation order fixes the field order in the line. COD_SIT is written from
            // its enum integer, and CST_PIS and CST_COFINS go through the overload taking
            // Direcao.Esquerda and '0' at width 2.
            var layout =
                string.Empty +
                Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                Formatos.FormatarNumericoEfdContribuicoes(CNPJ, 14, true) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2, true) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(SER, 4, true) + 
                Formatos.FormatarNumericoEfdContribuicoes(SUB_SER, 20) +
                Formatos.FormatarAlfanumericoEfdContribuicoes((int)COD_SIT, 2, Enum.Direcao.Esquerda, '0') + 
                Formatos.FormatarNumericoEfdContribuicoes(VL_TOT_REC, 0, 2, true) + 
                Formatos.FormatarNumericoEfdContribuicoes(QUANT_DOC, 0) + 
                Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Enum.Direcao.Esquerda, '0') +
                Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Enum.Direcao.Esquerda, '0') +
                Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4) +
                Formatos.FormatarAlfanumericoEfdContribuicoes(INF_COMPL, 0, true) + 
                Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true) +
                Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion

        #endregion

        #region IRegistro1900 Members

        #region CNPJ

        public virtual string CNPJ
        {
            get
            {
                // Unlike Registro0000, an empty CNPJ is accepted here: it returns string.Empty
                // with no message and skips the validator.
                if (string.IsNullOrWhiteSpace(_cnpj))
                    return string.Empty;

                // An invalid value adds a message but is still returned and written.
                if(!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                    Erros.Add("Campo CNPJ inválido.");

                return _cnpj;
            }
            set
            {
                _cnpj = value;
            }
        }

        #endregion

        #region COD_MOD

        public virtual string COD_MOD
        {
            get
            {
                // COD_MOD is required: whitespace-only counts as missing, and the value is still
                // returned for formatting at width 2.
                if (string.IsNullOrWhiteSpace(_codMod))
                    Erros.Add("Campo Código do modelo não foi informado.");

                return _codMod;
            }
            set
            {
                _codMod = value;
            }
        }

        #endregion

        #region SER

        public virtual string SER { get; set; }

        #endregion

        #region SUB_SER

        /// <summary>
        /// SUB_SER, QUANT_DOC, CST_PIS, CST_COFINS and CFOP are nullable, so an unset value reaches
        /// the formatter as null rather than zero.
        /// </summary>
        public virtual int? SUB_SER { get; set; }

        #endregion

        #region COD_SIT

        public virtual SituacaoDoDocumentoFiscalRegistro1900 COD_SIT { get; set; }

        #endregion

        #region VL_TOT_REC

        public virtual decimal VL_TOT_REC 
        {
            get
            {
                // Zero passes; only negative values add a message, and they are still returned and
                // written.
                if (_vlTotRec < decimal.Zero)
                    Erros.Add("Campo Valor total da receita inválido.");

                return _vlTotRec;
            }
            set
            {
                _vlTotRec = value;
            }
        }

        #endregion

        #region QUANT_DOC

        public virtual int? QUANT_DOC { get; set; }

        #endregion

        #region CST_PIS

        public virtual int? CST_PIS { get; set; }

        #endregion

        #region CST_COFINS

        public virtual int? CST_COFINS { get; set; }

        #endregion

        #region CFOP

        public virtual int? CFOP { get; set; }

        #endregion

        #region INF_COMPL

        public virtual string INF_COMPL { get; set; }

        #endregion

        #region COD_CTA

        public virtual string COD_CTA { get; set; }

        #endregion

        #endregion
    }
}
