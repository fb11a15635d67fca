/*
 * One lot on an item line: number, quantity, manufacture and expiry dates and a tabled-or-maximum
 * price; both dates are non-nullable.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemLote
    {
        public int Id { get; set; }
        public string Numero { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime DataFabricacao { get; set; }
        public DateTime DataValidade { get; set; }
        public decimal PrecoTabeladoOuMaximo { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
