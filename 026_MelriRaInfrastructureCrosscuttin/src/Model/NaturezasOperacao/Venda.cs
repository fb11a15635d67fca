namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 1: Venda.
    /// </summary>
    public class Venda : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Venda() : base(1, "Venda", TipoBaseNaturezaOperacao.Venda)
        {
        }
    }
}
