/*
 * Describes a cashback debit caused by a return, carrying the user name, reason and movement label
 * on top of the base record.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemDebitoCashbackDevolvido : ItemCreditoDebitoCashback
    {
        public virtual string NomeUsuario { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Motivo { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string TipoNumeroMovimentacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Origem prefixes TipoNumeroMovimentacao with "Devolução - "; a null value leaves only the
        /// prefix.
        /// </summary>
        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.Format("Devolução - {0}", TipoNumeroMovimentacao); }
        }

        /// <summary>
        /// Shares this Tipo with ItemCreditoCashbackDevolvido, so grouping by Tipo alone mixes the
        /// two.
        /// </summary>
        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Devolução"; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDebitoCashbackDevolvido()
        {
        }
    }
}
