namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 9: Produtor rural.
    /// </summary>
    public class ProdutorRural : NaturezaOperacaoPredefinida, INaturezaOperacaoEntrada
    {
        public ProdutorRural() : base(9, "Produtor rural", TipoBaseNaturezaOperacao.ProdutorRural)
        {
        }
    }
}
