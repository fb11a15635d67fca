/*
 * Fixed outgoing nature, code 7, base type Exportacao; its counterpart Importacao is an entry
 * nature.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 7: Exportação.
    /// </summary>
    public class Exportacao : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Exportacao() : base(7, "Exportação", TipoBaseNaturezaOperacao.Exportacao)
        {
        }
    }
}
