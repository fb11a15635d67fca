/*
 * Fixed outgoing nature, code 5, of base type OPERACAO_REMESSA; ObterPorCodigo(5) returns a new
 * one.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 5: Remessa.
    /// </summary>
    public class Remessa : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Remessa() : base(5, "Remessa", TipoBaseNaturezaOperacao.OPERACAO_REMESSA)
        {
        }
    }
}
