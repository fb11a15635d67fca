/*
 * Fixed outgoing nature, code 4, of base type Consignacao; it is active by default through its
 * base class.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 4: Consignação.
    /// </summary>
    public class Consignacao : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Consignacao() : base(4, "Consignação", TipoBaseNaturezaOperacao.Consignacao)
        {
        }
    }
}
