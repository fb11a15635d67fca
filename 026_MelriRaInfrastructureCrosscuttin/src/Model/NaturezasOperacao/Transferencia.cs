/*
 * Fixed outgoing nature, code 2, base type Transferencia; NaturezasOperacao.Dados lists it second,
 * after Venda.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 2: Transferência.
    /// </summary>
    public class Transferencia : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Transferencia() : base(2, "Transferência", TipoBaseNaturezaOperacao.Transferencia)
        {
        }
    }
}
