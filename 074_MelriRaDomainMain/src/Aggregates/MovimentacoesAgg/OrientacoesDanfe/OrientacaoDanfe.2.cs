/*
 * Abstract CodigoDescricao base; only subclasses can build instances, passing code and description
 * through the protected constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe
{
    public abstract class OrientacaoDanfe : CodigoDescricao
    {
        protected OrientacaoDanfe(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
