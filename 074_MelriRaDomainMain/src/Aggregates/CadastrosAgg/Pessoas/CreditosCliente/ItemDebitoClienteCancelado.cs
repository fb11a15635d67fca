/*
 * Stores a customer debit entry for a cancelled return, carrying the user name and reason as
 * protected-set strings.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente
{
    public class ItemDebitoClienteCancelado : ItemCreditoDebitoCliente
    {
        public virtual string NomeUsuario { get; protected set; }
        public virtual string Motivo { get; protected set; }

        public override string Origem { get { return "Devolução cancelada"; } }

        public ItemDebitoClienteCancelado() : base()
        {
        }
    }
}
