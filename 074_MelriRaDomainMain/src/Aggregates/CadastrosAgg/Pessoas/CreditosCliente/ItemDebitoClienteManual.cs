/*
 * Stores a manually created customer debit entry and adds only its fixed Origem text to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    public class ItemDebitoClienteManual : ItemCreditoDebitoCliente
    {
        public override string Origem { get { return "Débito gerado manualmente"; } }

        public ItemDebitoClienteManual() : base()
        {

        }
    }
}
