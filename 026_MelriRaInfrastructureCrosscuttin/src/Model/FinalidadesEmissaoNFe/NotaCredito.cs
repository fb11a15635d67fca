namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Nota de crédito (code 5).
    /// </summary>
    public class NotaCredito : FinalidadeEmissaoNFe
    {
        public NotaCredito() : base(5, "Nota de crédito")
        {
        }
    }
}
