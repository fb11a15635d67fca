/*
 * Adds one persisted flag to the shared operation-nature base:
 * AdicionarObservacaoValorAproximadoImposto, a SimNao value that only this class or subclasses can
 * set.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    public class NaturezaOperacaoSaida : NaturezaOperacaoBase, INaturezaOperacaoSaida
    {
        public NaturezaOperacaoSaida()
        {
        }

        public virtual SimNao AdicionarObservacaoValorAproximadoImposto { get; protected set; }
    }
}
