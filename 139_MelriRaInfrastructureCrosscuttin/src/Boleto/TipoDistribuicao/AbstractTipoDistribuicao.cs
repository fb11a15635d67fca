/*
 * Base for distribution-type objects: keeps bank, numeric code and description as virtual
 * auto-properties that derived types fill in or override.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.TipoDistribuicao
{
    public abstract class AbstractTipoDistribuicao : ITipoDistribuicao
    {
        #region ITipoDistribuicao Members

        public virtual IBanco Banco { get; set; }

        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        #endregion
    }
}
