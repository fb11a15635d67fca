/*
 * Flat record of one sale line item, with amounts and rates held as double and codes held as
 * strings. ItemIcms, ItemIpi and ItemPisCofins read it and convert the figures to decimal.
 * Compared with Itecompras, it adds Id, Id_Vendas, Cancelada and PMva and has no document number
 * or model.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Itevendas
    {
        public int Id { get; set; }
        public int Id_Vendas { get; set; }
        public DateTime Data_Emissao { get; set; }
        public int Item { get; set; }
        public string Codigo { get; set; }
        public string Barras { get; set; }
        public string Descricao { get; set; }
        public string Cfop { get; set; }
        /// <summary>
        /// ItemIcms normalizes St and then reads the CST or CSOSN code and the origin digit from
        /// its value and length.
        /// </summary>
        public string St { get; set; }
        public string Und { get; set; }
        public double Qtd { get; set; }
        public double Valor_Unita { get; set; }
        /// <summary>
        /// ItemIpi uses Valor_Total as the IPI base value.
        /// </summary>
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
        public bool Cancelada { get; set; }
        public double AliqI { get; set; }
        /// <summary>
        /// ItemPisCofins converts Pis_St and Cofins_St to int to obtain the CST codes.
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
        /// ItemIpi copies Aliq_Ipi and Val_Ipi_Uni directly as the IPI rate and value.
        /// </summary>
        public double Aliq_Ipi { get; set; }
        public double Val_Ipi_Uni { get; set; }
        /// <summary>
        /// The sale constructor of ItemIcms reads PMva and stores it as PercentualMva.
        /// </summary>
        public double PMva { get; set; }
    }
}
