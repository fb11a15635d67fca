/*
 * Holds a movement account with its identifier, description, stored balance and a sequence of
 * movements, and works out period totals from those movements each time a total is read. The
 * constructor only stores what it is given, and nothing here checks that Saldo matches the
 * movements. The totals enumerate Movimentos again on every read.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class ContaMovimentacao
    {
        private ObjectId id;
        private string descricao;
        /// <summary>
        /// This balance comes in from outside and is kept apart from SaldoPeriodo, which is
        /// computed from the movements.
        /// </summary>
        private decimal saldo;
        /// <summary>
        /// Holds the reference it receives without copying it, so later changes to the source
        /// sequence show up in the totals.
        /// </summary>
        private IEnumerable<Movimento> movimentos;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContaMovimentacao(ObjectId id, string descricao, decimal saldo, IEnumerable<Movimento> movimentos)
        {
            this.Id = id;
            this.Descricao = descricao;
            this.Saldo = saldo;
            this.Movimentos = movimentos;
        }

        public virtual ObjectId Id { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.id; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.id = value; } }
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.descricao; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.descricao = value; } }
        public virtual decimal Saldo { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.saldo; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.saldo = value; } }
        /// <summary>
        /// Adds CreditoDebito.Valor for every movement, of any kind, and gives zero when the
        /// sequence is empty.
        /// </summary>
        public virtual decimal SaldoPeriodo { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.Movimentos.Sum(x => x.CreditoDebito.Valor); } }
        /// <summary>
        /// OfType keeps only entries whose CreditoDebito is a Credito and skips null ones;
        /// DebitoPeriodo below does the same for Debito, and both add up ValorEditavel rather than
        /// Valor.
        /// </summary>
        public virtual decimal CreditoPeriodo { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.Movimentos.Select(x => x.CreditoDebito).OfType<Credito>().Sum(x => x.ValorEditavel); } }
        public virtual decimal DebitoPeriodo { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.Movimentos.Select(x => x.CreditoDebito).OfType<Debito>().Sum(x => x.ValorEditavel); } }
        public virtual IEnumerable<Movimento> Movimentos { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.movimentos; } [MethodImpl(MethodImplOptions.NoInlining)] protected set { this.movimentos = value; } }

        /// <summary>
        /// Leaves Movimentos null, so reading any period total throws ArgumentNullException from
        /// LINQ until a subclass or loader sets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContaMovimentacao() { }
    }
}
