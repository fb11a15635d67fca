/*
 * Models one F100 line with PIS and COFINS values for an operation, which Layout renders as a
 * single delimited line. The date and amount getters check their values each time they are read
 * and append messages to the inherited Erros collection; Layout reads each of them once per call.
 * The remaining fields are plain properties formatted with fixed widths and decimal places.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class RegistroF100Default : Registro, IRegistroF100
    {
        #region Atributos fixos

        /// <summary>
        /// Backing fields let the DT_OPER and VL_OPER getters check the stored value before
        /// returning it.
        /// </summary>
        private DateTime _dtOper;
        private decimal _vlOper;

        #endregion

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "F100"; }
        }

        #endregion

        #region Implementation of IRegistroF100

        public virtual TipoDeOperacaoRegistroF100 IND_OPER { get; set; }

        public virtual string COD_PART { get; set; }

        public virtual string COD_ITEM { get; set; }

        public virtual DateTime DT_OPER
        {
            get
            {
                // An unset DateTime defaults to DateTime.MinValue, so a date that was never
                // assigned is reported here; each read appends another copy of the message.
                if (_dtOper.Date == DateTime.MinValue)
                {
                    Erros.Add("Campo Data da operação não foi informado.");
                }

                return _dtOper;
            }

            set
            {
                _dtOper = value;
            }
        }

        public virtual decimal VL_OPER
        {
            get
            {
                // Only negative amounts are reported; zero passes.
                if (_vlOper < 0M)
                {
                    Erros.Add("Campo Valor total da operação inválido.");
                }

                return _vlOper;
            }

            set
            {
                _vlOper = value;
            }
        }

        /// <summary>
        /// CST codes are ints but are written through the alphanumeric formatter with width 2.
        /// </summary>
        public virtual int CST_PIS { get; set; }

        public virtual decimal? VL_BC_PIS { get; set; }

        public virtual decimal? ALIQ_PIS { get; set; }

        public virtual decimal? VL_PIS { get; set; }

        public virtual int CST_COFINS { get; set; }

        public virtual decimal? VL_BC_COFINS { get; set; }

        public virtual decimal? ALIQ_COFINS { get; set; }

        public virtual decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Enum properties are cast to int in Layout, so their numeric values are what get written.
        /// </summary>
        public virtual CodigoBaseCalculoCredito NAT_BC_CRED { get; set; }

        public virtual OrigemDoCredito IND_ORIG_CRED { get; set; }

        public virtual string COD_CTA { get; set; }

        public virtual string COD_CCUS { get; set; }

        public virtual string DESC_DOC_OPER { get; set; }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            // Fields are concatenated in a fixed order. Numeric fields pass 2 as the second
            // argument for VL_OPER, VL_PIS and VL_COFINS and 4 for the bases and rates, and only
            // the rates get a width of 8. Reading DT_OPER and VL_OPER here triggers their
            // validation.
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         ((int)IND_OPER).FormatarNumericoEfdContribuicoes(1) +
                         COD_PART.FormatarAlfanumericoEfdContribuicoes(60) +
                         COD_ITEM.FormatarAlfanumericoEfdContribuicoes(60) +
                         DT_OPER.FormatarDataEfdContribuicoes() +
                         VL_OPER.FormatarNumericoEfdContribuicoes(0, 2) +
                         CST_PIS.FormatarAlfanumericoEfdContribuicoes(2) +
                         VL_BC_PIS.FormatarNumericoEfdContribuicoes(0, 4) +
                         ALIQ_PIS.FormatarNumericoEfdContribuicoes(8, 4) +
                         VL_PIS.FormatarNumericoEfdContribuicoes(0, 2) +
                         CST_COFINS.FormatarAlfanumericoEfdContribuicoes(2) +
                         VL_BC_COFINS.FormatarNumericoEfdContribuicoes(0, 4) +
                         ALIQ_COFINS.FormatarNumericoEfdContribuicoes(8, 4) +
                         VL_COFINS.FormatarNumericoEfdContribuicoes(0, 2) +
                         ((int)NAT_BC_CRED).FormatarAlfanumericoEfdContribuicoes(2) +
                         ((int)IND_ORIG_CRED).FormatarNumericoEfdContribuicoes(1) +
                         COD_CTA.FormatarAlfanumericoEfdContribuicoes(60) +
                         COD_CCUS.FormatarAlfanumericoEfdContribuicoes(60) +
                         DESC_DOC_OPER.FormatarAlfanumericoEfdContribuicoes(0) +
                         Formatos.Delimitador;

            // Trim acts on the whole line, so only leading and trailing whitespace is removed.
            return layout.Trim();
        }

        #endregion
    }
}
