/*
 * Abstract parent of the buyer-presence options; each subclass fixes its code and description and
 * declares which invoice-model interfaces it belongs to.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor
{
    public abstract class IndicadorPresencaComprador : CodigoDescricao
    {
        public IndicadorPresencaComprador(int id, string descricao) : base(id, descricao)
        { }
    }
}
