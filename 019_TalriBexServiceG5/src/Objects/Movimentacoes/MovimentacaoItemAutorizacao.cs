/*
 * Records one authorization on an item: when it happened, its HistoricoAutorizacao type, the user
 * id and the authorized percentage.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemAutorizacao
    {
        public int Id { get; set; }
        public DateTime DataHora { get; set; }
        public HistoricoAutorizacao Tipo { get; set; }
        public int IdUsuario { get; set; }
        public decimal PercentualAutorizado { get; set; }
    }
}
