namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 11: Feira.
    /// </summary>
    public class Feira : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Feira() : base(11, "Feira", TipoBaseNaturezaOperacao.Saida)
        {
        }
    }
}
