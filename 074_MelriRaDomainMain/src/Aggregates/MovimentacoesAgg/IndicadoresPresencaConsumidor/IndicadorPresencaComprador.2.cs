/*
 * Abstract base adding nothing to CodigoDescricao; concrete subclasses supply their code and
 * description through the protected constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public abstract class IndicadorPresencaComprador : CodigoDescricao
    {
        protected IndicadorPresencaComprador(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
