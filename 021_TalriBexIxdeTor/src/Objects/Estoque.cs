/*
 * Mutable product record with a public property for each stock, price and tax field. The empty
 * constructor leaves strings null, numbers 0 and Dat_Inicio at DateTime.MinValue.
 */
using System;

namespace TalriBex.IxdeTor.Objects
{
    public class Estoque
    {
        public string Registro { get; set; }
        public DateTime Dat_Inicio { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from false for code that tests Ativo.
        /// </summary>
        public bool? Ativo { get; set; }
        public string Codigo { get; set; }
        public string Referencia { get; set; }
        public string Descricao { get; set; }
        public string Nome { get; set; }
        public string Medida { get; set; }
        /// <summary>
        /// Preco, CustoCompr, Qtd_Atual, Qtd_Minim and Peso are doubles, so arithmetic on them may
        /// carry binary rounding error.
        /// </summary>
        public double Preco { get; set; }
        public double CustoCompr { get; set; }
        public double Qtd_Atual { get; set; }
        public double Qtd_Minim { get; set; }
        public double Peso { get; set; }
        public string Local { get; set; }
        public string Cf { get; set; }
        public string Cst_Ipi { get; set; }
        public string Enq_Ipi { get; set; }
        public double Ipi { get; set; }
        public string Csosn { get; set; }
        public string Cst { get; set; }
        public double Piva { get; set; }
        public string St { get; set; }
        public double Comissao { get; set; }
        public string Obs { get; set; }
        public string Tipo_Item { get; set; }
        public string Iat { get; set; }
        public string Ippt { get; set; }
        public string Cest { get; set; }
        public string Fci { get; set; }
        /// <summary>
        /// The Entrada and Saida fields form two parallel groups. Each group is one code string
        /// plus two double rates, and the two groups are set independently.
        /// </summary>
        public string Cst_Pis_Cofins_Entrada { get; set; }
        public double Aliq_Pis_Entrada { get; set; }
        public double Aliq_Cofins_Entrada { get; set; }
        public string Cst_Pis_Cofins_Saida { get; set; }
        public double Aliq_Pis_Saida { get; set; }
        public double Aliq_Cofins_Saida { get; set; }

        public Estoque()
        {
        }
    }
}
