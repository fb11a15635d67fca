/*
 * Base for a bank's collection wallets: every ICarteira member is a virtual auto-property, so a
 * bank's own wallet can override any of them.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public abstract class AbstractCarteira : ICarteira
    {
        public virtual IBanco Banco { get; set; }
        public virtual int NumeroCarteira { get; set; }
        public virtual string Codigo { get; set; }
        public virtual string Tipo { get; set; }
        public virtual string Descricao { get; set; }
    }
}
