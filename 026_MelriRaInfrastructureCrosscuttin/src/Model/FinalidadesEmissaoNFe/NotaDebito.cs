namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Nota de débito (code 6).
    /// </summary>
    public class NotaDebito : FinalidadeEmissaoNFe
    {
        public NotaDebito() : base(6, "Nota de débito")
        {
        }
    }
}
