/*
 * Holds one payment entry of a sale, keyed by the same five fields as Vendas plus IdMovimentacao,
 * with a description, amount and date.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Vendas_FormasPag
    {
        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public DateTime Data { get; set; }
        public string Descricao { get; set; }
        public double Valor { get; set; }
        /// <summary>
        /// An int here, unlike the bool Cancelada on Vendas.
        /// </summary>
        public int Cancelado { get; set; }
        public string CreditoDebito { get; set; }
        public int IdTefCredenciadora { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
