/*
 * Describes a cashback debit that reverses a cancellation. It keeps the user name, reason and
 * movement label alongside the base record. Tipo is fixed as "Cancelado", while Origem is built
 * from TipoNumeroMovimentacao.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemDebitoCashbackCancelado : ItemCreditoDebitoCashback
    {
        public virtual string NomeUsuario { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Motivo { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string TipoNumeroMovimentacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// A null TipoNumeroMovimentacao is formatted as empty, leaving "Estorno por cancelamento -
        /// " with nothing after the dash.
        /// </summary>
        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.Format("Estorno por cancelamento - {0}", TipoNumeroMovimentacao); }
        }

        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Cancelado"; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDebitoCashbackCancelado()
        {
        }
    }
}
