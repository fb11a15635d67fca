namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Devolução de mercadoria (code 4).
    /// </summary>
    public class DevolucaoMercadoria : FinalidadeEmissaoNFe
    {
        public DevolucaoMercadoria() : base(4, "Devolução de mercadoria")
        {
        }
    }
}
