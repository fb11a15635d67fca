/*
 * Builds the text line of register C175 from a CFOP with its operation value, discount, PIS and
 * COFINS fields, account code and complementary text. Every field is a plain auto-property, so
 * nothing is checked and nothing is added to Erros. Layout formats the properties in a fixed order
 * through Formatos helpers, appends Formatos.Delimitador and trims the result.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using System;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC175Default : Registro, IRegistroC175
    {
        /// <summary>
        /// Unlike the C170 properties these are not virtual and have no backing-field checks, so
        /// any value, including 0 or a negative amount, goes straight to Layout.
        /// </summary>
        public int CFOP { get; set; }
        public decimal? VL_OPR { get; set; }
        public decimal? VL_DESC { get; set; }
        public int CST_PIS { get; set; }
        public decimal? VL_BC_PIS { get; set; }
        public decimal? ALIQ_PIS { get; set; }
        public decimal? QUANT_BC_PIS{ get; set; }
        public decimal? ALIQ_PIS_QUANT { get; set; }
        public decimal? VL_PIS { get; set; }
        public int CST_COFINS { get; set; }
        public decimal? VL_BC_COFINS { get; set; }
        public decimal? ALIQ_COFINS { get; set; }
        public decimal? QUANT_BC_COFINS { get; set; }
        public decimal? ALIQ_COFINS_QUANT { get; set; }
        public decimal? VL_COFINS { get; set; }
        public string COD_CTA { get; set; }
        public string INFO_COMPL { get; set; }

        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        public override string REG
        {
            get
            {
                return "C175";
            }
        }

        /// <summary>
        /// Field order here is the column order of the output, and the numeric arguments given to
        /// each Formatos call differ per field, so they must move with the field they belong to.
        /// </summary>
        public override string Layout()
        {
            var str = new StringBuilder();
            str.Append(string.Empty);
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(CFOP, 4));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_OPR, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_DESC, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(CST_PIS, 2, Direcao.Esquerda, '0'));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_PIS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS, 8, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_PIS, 0, 4, true));
            // The quantity-rate values are passed to the numeric formatter even when null; there
            // is no empty-field branch as in the C170 register.
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_PIS_QUANT, 0, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_PIS, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(CST_COFINS, 2, Direcao.Esquerda, '0'));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_BC_COFINS, formatarZero: true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS, 8, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(QUANT_BC_COFINS, 0, 3, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(ALIQ_COFINS_QUANT, 0, 4, true));
            str.Append(Formatos.FormatarNumericoEfdContribuicoes(VL_COFINS, formatarZero: true));
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(COD_CTA, 60, true));
            // INFO_COMPL is formatted without a size argument.
            str.Append(Formatos.FormatarAlfanumericoEfdContribuicoes(INFO_COMPL));
            str.Append(Formatos.Delimitador);
            return str.ToString().Trim();
        }
    }
}
