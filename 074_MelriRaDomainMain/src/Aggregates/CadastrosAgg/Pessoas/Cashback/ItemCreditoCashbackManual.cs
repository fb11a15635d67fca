/*
 * Describes a manually created cashback credit whose Origem and Tipo are constant text. It carries
 * a free-text Observacao exposed through IItemCreditoDebitoCashbackObservacao.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public class ItemCreditoCashbackManual : ItemCreditoDebitoCashback, IItemCreditoDebitoCashbackObservacao
    {
        public virtual string Observacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public override string Origem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Cashback gerado manualmente"; }
        }

        public override string Tipo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Manual"; }
        }

        /// <summary>
        /// Chains to the base parameterless constructor, so every inherited value stays at its
        /// default until set elsewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemCreditoCashbackManual()
        {
        }
    }
}
