using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario
{
    /// <summary>
    /// The recipient's state registration indicator (indIEDest of the NF-e).
    /// </summary>
    public abstract class IndicadorIeDestinatario : CodigoDescricao
    {
        protected IndicadorIeDestinatario()
        {
        }

        protected IndicadorIeDestinatario(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
