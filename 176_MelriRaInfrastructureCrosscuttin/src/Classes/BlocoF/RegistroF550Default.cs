/*
 * Models an F550 line with revenue and PIS/COFINS values, which Layout writes as one delimited
 * line. VL_REC_COMP is checked whenever it is read and adds a message to the inherited Erros
 * collection; Layout reads it once per call. The other fields are plain properties.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoF
{
    public class RegistroF550Default : Registro, IRegistroF550
    {
        #region Atributos fixos

        /// <summary>
        /// Backing field, so the VL_REC_COMP getter can validate the stored amount.
        /// </summary>
        private decimal _vlRecComp;

        #endregion

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "F550"; }
        }

        #endregion

        #region Implementation of IRegistroF550

        public virtual decimal VL_REC_COMP
        {
            get
            {
                // Unlike VL_OPER in F100, zero is also rejected here: 0 and any negative amount
                // are reported. The value is still returned, so Layout continues.
                if (_vlRecComp <= 0M)
                {
                    Erros.Add("Campo Valor total da receita auferida inválido.");
                }

                return _vlRecComp;
            }

            set
            {
                _vlRecComp = value;
            }
        }

        /// <summary>
        /// CST codes are ints written with the alphanumeric formatter at width 2.
        /// </summary>
        public virtual int CST_PIS { get; set; }

        public virtual decimal? VL_DESC_PIS { get; set; }

        public virtual decimal? VL_BC_PIS { get; set; }

        public virtual decimal? ALIQ_PIS { get; set; }

        public virtual decimal? VL_PIS { get; set; }

        public virtual int CST_COFINS { get; set; }

        public virtual decimal? VL_DESC_COFINS { get; set; }

        public virtual decimal? VL_BC_COFINS { get; set; }

        public virtual decimal? ALIQ_COFINS { get; set; }

        public virtual decimal? VL_COFINS { get; set; }

        public virtual string COD_MOD { get; set; }

        /// <summary>
        /// CFOP is nullable and formatted as a numeric field of width 4.
        /// </summary>
        public virtual int? CFOP { get; set; }

        public virtual string COD_CTA { get; set; }

        public virtual string INFO_COMPL { get; set; }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            // Field order is fixed. Unlike F100, the bases here use 2 as the second argument, the
            // same as the values and discounts, and only the rates use 8 and 4. COD_MOD is width 2
            // and INFO_COMPL width 0.
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         VL_REC_COMP.FormatarNumericoEfdContribuicoes(0, 2) +
                         CST_PIS.FormatarAlfanumericoEfdContribuicoes(2) +
                         VL_DESC_PIS.FormatarNumericoEfdContribuicoes(0, 2) +
                         VL_BC_PIS.FormatarNumericoEfdContribuicoes(0, 2) +
                         ALIQ_PIS.FormatarNumericoEfdContribuicoes(8, 4) +
                         VL_PIS.FormatarNumericoEfdContribuicoes(0, 2) +
                         CST_COFINS.FormatarAlfanumericoEfdContribuicoes(2) +
                         VL_DESC_COFINS.FormatarNumericoEfdContribuicoes(0, 2) +
                         VL_BC_COFINS.FormatarNumericoEfdContribuicoes(0, 2) +
                         ALIQ_COFINS.FormatarNumericoEfdContribuicoes(8, 4) +
                         VL_COFINS.FormatarNumericoEfdContribuicoes(0, 2) +
                         COD_MOD.FormatarAlfanumericoEfdContribuicoes(2) +
                         CFOP.FormatarNumericoEfdContribuicoes(4) +
                         COD_CTA.FormatarAlfanumericoEfdContribuicoes(60) +
                         INFO_COMPL.FormatarAlfanumericoEfdContribuicoes(0) +
                         Formatos.Delimitador;

            // Trim strips only the line's outer whitespace.
            return layout.Trim();
        }

        #endregion
    }
}
