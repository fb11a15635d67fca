/*
 * Labels a cashback debit entry whose Origem names the quick-edit path and whose Tipo is "Zerado".
 * It adds no fields to the base record.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemDebitoCashbackAlteracaoRapida : ItemCreditoDebitoCashback
    {
        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Débito gerado através da alteração rápida"; }
        }

        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Zerado"; }
        }

        /// <summary>
        /// All inherited values stay at their defaults here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemDebitoCashbackAlteracaoRapida()
        {
        }
    }
}
