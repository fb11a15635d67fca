/*
 * Flat, mutable record of one stock item. It holds identification and text fields, weight,
 * quantity, cost and sale prices, and commission. It also holds per-tax groups of code, base and
 * rate for IPI, PIS and COFINS, with a second PIS/COFINS set under the PisE and CofinsE names.
 * Every member is a plain auto-property, so nothing is computed, rounded or range-checked here;
 * those rules belong to whatever fills or reads it.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Estoque
    {
        public string Codigo { get; set; }
        public string Situacao { get; set; }
        public string Barras { get; set; }
        public string Descricao { get; set; }
        public string Und { get; set; }
        public string Grupo { get; set; }
        public string Caracteristicas { get; set; }
        public double Peso { get; set; }
        public double Qtd { get; set; }
        public double Preco_Custo { get; set; }
        public double Preco_Venda { get; set; }
        public double Comissao { get; set; }
        public string St { get; set; }
        public string Elo { get; set; }
        public double Aliq_Ipi { get; set; }
        public double Aliq_Ipi_Venda { get; set; }
        public double Val_Ipi_Uni { get; set; }
        public string Ipi_Codigo { get; set; }
        public string Ipi_Codigo_Venda { get; set; }
        public string Pis_Codigo { get; set; }
        public double Pis_Base_Nor { get; set; }
        public double Pis_Aliq_Nor { get; set; }
        public double Pis_Base_Sub { get; set; }
        public double Pis_Aliq_Sub { get; set; }
        public string Cofins_Codigo { get; set; }
        public double Cofins_Base_Nor { get; set; }
        public double Cofins_Aliq_Nor { get; set; }
        public double Cofins_Base_Sub { get; set; }
        public double Cofins_Aliq_Sub { get; set; }
        public string PisE_Codigo { get; set; }
        public double PisE_Base_Nor { get; set; }
        public double PisE_Aliq_Nor { get; set; }
        public double PisE_Base_Sub { get; set; }
        public double PisE_Aliq_Sub { get; set; }
        public string CofinsE_Codigo { get; set; }
        public double CofinsE_Base_Nor { get; set; }
        public double CofinsE_Aliq_Nor { get; set; }
        public double CofinsE_Base_Sub { get; set; }
        public double CofinsE_Aliq_Sub { get; set; }
        /// <summary>
        /// Left unset, this stays at DateTime.MinValue rather than null.
        /// </summary>
        public DateTime Data_Cadastro { get; set; }
        public string Cod_Ncm { get; set; }
        public string Ippt { get; set; }
        public string Cod_Fci { get; set; }
        public string Tipo_Item { get; set; }
        public string Observacoes { get; set; }
        /// <summary>
        /// Cest and Cod_Cest are independent auto-properties, so assigning the object leaves the
        /// integer unchanged, and the reverse also holds.
        /// </summary>
        public Cest Cest { get; set; }
        public int Cod_Cest { get; set; }
        /// <summary>
        /// EnqIpi and EnqIpi_Id likewise are not kept in step by this class.
        /// </summary>
        public Enq_Ipi EnqIpi { get; set; }
        public int EnqIpi_Id { get; set; }
    }
}
