/*
 * Describes a cashback credit entry for a cancelled return. It adds the user name, reason and
 * movement label to the base record. Origem embeds TipoNumeroMovimentacao, while Tipo is fixed
 * text.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemCreditoCashbackDevolvido : ItemCreditoDebitoCashback
    {
        public virtual string NomeUsuario { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Motivo { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string TipoNumeroMovimentacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// A null TipoNumeroMovimentacao is formatted as empty, leaving "Devolução cancelada - "
        /// with nothing after the dash.
        /// </summary>
        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.Format("Devolução cancelada - {0}", TipoNumeroMovimentacao); }
        }

        /// <summary>
        /// Same Tipo text as ItemDebitoCashbackDevolvido, so only Origem tells the two apart.
        /// </summary>
        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Devolução"; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemCreditoCashbackDevolvido()
        {
        }
    }
}
