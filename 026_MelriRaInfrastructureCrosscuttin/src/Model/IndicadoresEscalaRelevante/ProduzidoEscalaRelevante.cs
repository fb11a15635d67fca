namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante
{
    /// <summary>
    /// Produzido em escala relevante (code 1).
    /// </summary>
    public class ProduzidoEscalaRelevante : IndicadorEscalaRelevante
    {
        public ProduzidoEscalaRelevante() : base(1, "Produzido em escala relevante", "S")
        {
        }
    }
}
