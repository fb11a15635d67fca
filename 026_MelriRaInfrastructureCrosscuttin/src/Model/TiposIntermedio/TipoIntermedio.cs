using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// How an import was made (tpIntermedio of the import declaration).
    /// </summary>
    public abstract class TipoIntermedio : CodigoDescricao
    {
        protected TipoIntermedio()
        {
        }

        protected TipoIntermedio(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
