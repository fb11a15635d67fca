/*
 * Stores a manually created customer credit entry with a free-text note. The note has a protected
 * setter, so SetarObservacao is the only public way to change it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    public class ItemCreditoClienteManual : ItemCreditoDebitoCliente, IItemCreditoDebitoCashbackObservacao
    {
        public virtual string Observacao { get; protected set; }
        /// <summary>
        /// Stores the given text as is, null or empty included, and replaces any earlier note.
        /// </summary>
        public virtual void SetarObservacao(string observacao)
        {
            Observacao = observacao;
        }

        public override string Origem { get { return "Crédito gerado manualmente"; } }

        public ItemCreditoClienteManual() : base()
        {

        }
    }
}
