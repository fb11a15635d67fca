/*
 * Raw receivable installment row. Vendas_Id becomes the movement id and Num_Parcela is copied
 * unchanged. A Valor_Rec above zero marks the resulting record as paid.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class Receber
    {
        public string Documento { get; set; }
        public string Historico { get; set; }
        public string Cod_Cliente { get; set; }
        public DateTime Emissao { get; set; }
        public DateTime Vencimento { get; set; }
        public double Valor_Dup { get; set; }
        public DateTime Recebimento { get; set; }
        public double Valor_Rec { get; set; }
        public string Num_Conta { get; set; }
        public string Cto_Custo { get; set; }
        public int Num_Parcela { get; set; }
        public int Vendas_Id { get; set; }
    }
}
