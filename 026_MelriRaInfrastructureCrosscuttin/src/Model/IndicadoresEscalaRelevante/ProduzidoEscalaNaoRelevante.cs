namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante
{
    /// <summary>
    /// Produzido em escala não relevante (code 2).
    /// </summary>
    public class ProduzidoEscalaNaoRelevante : IndicadorEscalaRelevante
    {
        public ProduzidoEscalaNaoRelevante() : base(2, "Produzido em escala não relevante", "N")
        {
        }
    }
}
