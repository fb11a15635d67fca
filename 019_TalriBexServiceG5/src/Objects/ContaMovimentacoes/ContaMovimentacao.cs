/*
 * One entry on a Conta: DataHora and DataHoraCompetencia, text, an Origem enum, Credito and Debito
 * decimals, CentroCustoId and PlanoContaId.
 */
using System;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.ContaMovimentacoes
{
    public class ContaMovimentacao
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public DateTime DataHora { get; set; }
        public DateTime DataHoraCompetencia { get; set; }
        public string Historico { get; set; }
        public string Descricao { get; set; }
        public OrigemContaMovimentacao Origem { get; set; }
        /// <summary>
        /// Credito and Debito are separate fields; the class holds no net balance and does not
        /// require that only one be nonzero.
        /// </summary>
        public decimal Credito { get; set; }
        public decimal Debito { get; set; }
        public int CentroCustoId { get; set; }
        public int PlanoContaId { get; set; }
        public int ContaId { get; set; }
    }
}
