/*
 * Holds the fields of one C485 record and writes them out as one delimited line through Layout.
 * The setters store values unchecked. Validation sits in the VL_ITEM and COD_ITEM getters, which
 * add a message to the inherited Erros collection each time they find a bad value. Layout reads
 * every field in a fixed order, formats each through Formatos, adds Formatos.Delimitador and trims
 * the whole string.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC485Default : Registro, IRegistroC485
    {
        /// <summary>
        /// Backing value for VL_ITEM. Its default of zero fails the getter's check, so an
        /// unassigned amount is reported.
        /// </summary>
        private decimal _vlItem;
        private string _codItem;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C485";

        public virtual int CST_COFINS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // The check uses less-than-or-equal, so both 0 and any negative value add the
                // message. The stored value is returned either way.
                if (_vlItem <= decimal.Zero)
                {
                    Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual decimal? VL_BC_COFINS { get; set; }

        public virtual decimal? ALIQ_COFINS { get; set; }

        public virtual decimal? QUANT_BC_COFINS { get; set; }

        public virtual decimal? ALIQ_COFINS_QUANT { get; set; }

        public virtual decimal? VL_COFINS { get; set; }

        public virtual string COD_ITEM
        {
            get
            {
                // A code of null, "" or only spaces is treated as missing.
                if (String.IsNullOrWhiteSpace(_codItem))
                {
                    Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem;
            }
            set { _codItem = value; }
        }

        public virtual String COD_CTA { get; set; }

        /// <summary>
        /// The field order in the output follows the order of the terms below. Reading VL_ITEM and
        /// COD_ITEM here runs their checks, so repeated calls add repeated messages to Erros.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_COFINS, 0, 3, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS_QUANT, 0, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true) +
                    Formatos.Delimitador).Trim();
        }
    }
}
