/*
 * Flat record of one purchase line item, with amounts and rates held as double and codes held as
 * strings. ItemIcms, ItemIpi and ItemPisCofins read it and convert the figures to decimal. It
 * identifies its document by Nota and Modelo and has no PMva, so an ItemIcms built from it keeps
 * PercentualMva at zero.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Itecompras
    {
        public string Nota { get; set; }
        public string Modelo { get; set; }
        public DateTime Data_Emissao { get; set; }
        public int Item { get; set; }
        public string Codigo { get; set; }
        public string Barras { get; set; }
        public string Descricao { get; set; }
        public string Cfop { get; set; }
        /// <summary>
        /// ItemIcms strips special characters and spaces from St. It then derives the CST or CSOSN
        /// code and the origin digit from the value and length of the result.
        /// </summary>
        public string St { get; set; }
        public string Und { get; set; }
        public double Qtd { get; set; }
        public double Valor_Unita { get; set; }
        public double Valor_Total { get; set; }
        public double Valor_Frete { get; set; }
        public double Valor_Segur { get; set; }
        public double Valor_OutDe { get; set; }
        public double Aliq_Icms { get; set; }
        public double Base_Cal_Icms { get; set; }
        public double Valor_Icms { get; set; }
        public double Base_Cal_Icms_Sub { get; set; }
        public double Valor_Icms_Sub { get; set; }
        public double Base_Cal_Simples { get; set; }
        public double AliqI { get; set; }
        /// <summary>
        /// ItemPisCofins converts Pis_St and Cofins_St with ToInt to obtain the PIS and COFINS CST
        /// codes.
        /// </summary>
        public string Pis_St { get; set; }
        public double Pis_Base { get; set; }
        public double Pis_Aliq { get; set; }
        public double Pis_Tot { get; set; }
        public double Pis_Sub_Base { get; set; }
        public double Pis_Sub_Aliq { get; set; }
        public double Pis_Sub_Tot { get; set; }
        public string Cofins_St { get; set; }
        public double Cofins_Base { get; set; }
        public double Cofins_Aliq { get; set; }
        public double Cofins_Tot { get; set; }
        public double Cofins_Sub_Base { get; set; }
        public double Cofins_Sub_Aliq { get; set; }
        public double Cofins_Sub_Tot { get; set; }
        public double Valor_Desco { get; set; }
        public double Perc_Diferimento { get; set; }
        public double Icms_Diferido { get; set; }
        /// <summary>
        /// ItemIpi copies Aliq_Ipi as the IPI rate and Val_Ipi_Uni as the IPI value without
        /// recomputing them. It uses Valor_Total, not Valor_Unita, as the IPI base.
        /// </summary>
        public double Aliq_Ipi { get; set; }
        public double Val_Ipi_Uni { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
