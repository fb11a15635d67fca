/*
 * Describes an expired-cashback debit with constant Origem and Tipo labels and no fields of its
 * own. Amount, person, movement and validity come from the base record.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemDebitoCashbackExpirado : ItemCreditoDebitoCashback
    {
        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Cashback expirado"; }
        }

        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Expirado"; }
        }

        /// <summary>
        /// Leaves all inherited values at their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDebitoCashbackExpirado()
        {
        }
    }
}
