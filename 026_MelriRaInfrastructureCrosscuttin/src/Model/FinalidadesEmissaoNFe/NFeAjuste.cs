namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// NF-e de ajuste (code 3).
    /// </summary>
    public class NFeAjuste : FinalidadeEmissaoNFe
    {
        public NFeAjuste() : base(3, "NF-e de ajuste")
        {
        }
    }
}
