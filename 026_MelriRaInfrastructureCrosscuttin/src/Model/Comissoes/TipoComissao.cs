using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.Comissoes
{
    /// <summary>
    /// When a salesperson's commission is due: on the sale's total or on each instalment received.
    /// </summary>
    public abstract class TipoComissao : CodigoDescricao
    {
        protected TipoComissao()
        {
        }

        protected TipoComissao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
