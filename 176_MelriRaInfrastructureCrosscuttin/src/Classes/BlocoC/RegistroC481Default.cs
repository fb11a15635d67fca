/*
 * Holds the fields of one C481 record and turns them into a single delimited line through Layout.
 * The setters only store values. The VL_ITEM and COD_ITEM getters check their values and add a
 * message to the inherited Erros collection, so these checks run whenever Layout or any other
 * caller reads them. Layout reads every field in a fixed order, formats each with the Formatos
 * helpers, adds Formatos.Delimitador and trims the result.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC481Default : Registro, IRegistroC481
    {
        /// <summary>
        /// Backing value for VL_ITEM. It starts at zero, and the getter reports zero as invalid, so
        /// an item that is never assigned is flagged.
        /// </summary>
        private decimal _vlItem;
        private string _codItem;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C481";

        public virtual int CST_PIS { get; set; }

        public virtual decimal VL_ITEM
        {
            get
            {
                // Zero and negative amounts, such as 0 or -1.50, both add the error. The value is
                // still returned, so formatting goes on and only the message list grows.
                if (_vlItem <= decimal.Zero)
                {
                    Erros.Add("Valor total do item (mercadorias ou serviços) inválido ou  igual a zero.");
                }

                return _vlItem;
            }
            set { _vlItem = value; }
        }

        public virtual decimal? VL_BC_PIS { get; set; }

        public virtual decimal? ALIQ_PIS { get; set; }

        public virtual decimal? QUANT_BC_PIS { get; set; }

        public virtual decimal? ALIQ_PIS_QUANT { get; set; }

        public virtual decimal? VL_PIS { get; set; }

        public virtual string COD_ITEM
        {
            get
            {
                // Null, empty and whitespace-only codes such as "  " all count as not informed.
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
        /// The order of the concatenated terms sets the order of the fields in the output line, so
        /// moving a term moves that field. Each call reads VL_ITEM and COD_ITEM again, so each call
        /// can add their messages again.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_ITEM, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, 0, 2, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_PIS, 0, 3, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS_QUANT, 0, 4, true) +
                    Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, 0, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true) +
                    Formatos.Delimitador).Trim();
        }
    }
}
