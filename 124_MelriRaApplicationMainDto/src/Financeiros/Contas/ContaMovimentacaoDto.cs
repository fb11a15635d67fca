/*
 * Holds one account's movement statement: its identifier, its description, its list of movements
 * and its balances for a period (previous, period, final-date, credit and debit totals). None of
 * these totals is computed here, so callers must fill each one. Reference-typed setters pass
 * values through CleanCheckNull.ThrowIfPropertyIsNull before storing them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    [KnownType(typeof(ContaMovimentacaoDtoNull))]
    public class ContaMovimentacaoDto : BaseDto
    {
        /// <summary>
        /// Unlike the other fields, id has no initial value, so Id returns null until it is
        /// assigned.
        /// </summary>
        private string id;
        private string descricao = string.Empty;
        /// <summary>
        /// Starts as an empty list of MovimentoDtoNull. IEnumerable covariance lets that list stand
        /// where IEnumerable&lt;MovimentoDto&gt; is declared.
        /// </summary>
        private IEnumerable<MovimentoDto> movimentos = new List<MovimentoDtoNull>();

        public virtual string Id
        {
            get { return id; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                id = value;
            }
        }
        public virtual string Descricao
        {
            get { return descricao; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                descricao = value;
            }
        }
        public virtual decimal Saldo { get; set; }
        public virtual decimal SaldoPeriodo { get; set; }
        public virtual decimal SaldoAnterior { get; set; }
        public virtual decimal CreditoPeriodo { get; set; }
        public virtual decimal DebitoPeriodo { get; set; }
        public virtual IEnumerable<MovimentoDto> Movimentos
        {
            get { return movimentos; }
            set
            {
                CleanCheckNull.ThrowIfPropertyIsNull(value);
                movimentos = value;
            }
        }
        public virtual decimal SaldoDataFinal { get; set; }
        public virtual bool SaldoVisivel { get; set; } = true;
    }
}
