/*
 * Base for a bank's issue type: its bank, code and description as virtual auto-properties that a
 * subclass may override.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoEmissao
{
    public abstract class AbstractTipoEmissao : ITipoEmissao
    {
        public virtual IBanco Banco { get; set; }
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; }
    }
}
