/*
 * Raw payable installment row. The code fields are matched against the people, chart-of-accounts
 * and cost-center lookups when PagarReceber.SetarPagamento copies it.
 */
using System;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class Pagar
    {
        public string Documento { get; set; }
        public string Historico { get; set; }
        public string Cod_Fornecedor { get; set; }
        public DateTime Emissao { get; set; }
        public DateTime Vencimento { get; set; }
        public double Valor_Dup { get; set; }
        public DateTime Pagamento { get; set; }
        public double Valor_Pag { get; set; }
        /// <summary>
        /// Overwritten by PagarReceberLista with a 1-based position within its Documento group.
        /// </summary>
        public int Num_Parcela { get; set; }
        public string Num_Conta { get; set; }
        public string Cto_Custo { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
