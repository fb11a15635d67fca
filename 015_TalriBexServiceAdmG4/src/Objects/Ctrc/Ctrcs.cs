/*
 * Plain data holder for one Ctrc header: its identifying fields, issue date, supplier, totals and
 * tax bases, and per-tax CST, base, rate and amount fields. All values are set from outside, and
 * the class computes and validates nothing, so totals need not agree with bases times rates.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Ctrc
{
    public class Ctrcs
    {
        public string Ctrc { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string Subserie { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Emissao { get; set; }
        public string Tipo { get; set; }
        public int Fornecedor { get; set; }
        public int Cfop { get; set; }
        public double Total { get; set; }
        public double Base_Icms { get; set; }
        public double Tot_Icms { get; set; }
        public double TotI_senta { get; set; }
        public double Tot_Outras { get; set; }
        public int ModelidadeFrete { get; set; }
        /// <summary>
        /// Situacao, Tp_Cte, the Cst fields and the indicator codes are bare ints with no
        /// enumeration here, so any int is accepted.
        /// </summary>
        public int Situacao { get; set; }
        public int Controle { get; set; }
        public int Operador { get; set; }
        public string Chv_Cte { get; set; }
        public DateTime Dt_A_P { get; set; }
        public int Tp_Cte { get; set; }
        public string Chv_Cte_Ref { get; set; }
        public double Vl_Desc { get; set; }
        public double Vl_Serv { get; set; }
        public int Cst_Icms { get; set; }
        public double Aliq_Icms { get; set; }
        public int Ind_Frt { get; set; }
        public int Ind_Nat_Frt { get; set; }
        public double Vl_Item { get; set; }
        public int Cst_Pis { get; set; }
        public double Vl_Bc_Pis { get; set; }
        public double Aliq_Pis { get; set; }
        public double Vl_Pis { get; set; }
        public int Cst_Cofins { get; set; }
        public double Vl_Bc_Cofins { get; set; }
        public double Aliq_Cofins { get; set; }
        public double Vl_Cofins { get; set; }
    }
}
