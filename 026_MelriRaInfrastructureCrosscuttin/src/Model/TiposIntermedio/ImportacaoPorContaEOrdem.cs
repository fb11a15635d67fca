namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// Importação por conta e ordem (code 2).
    /// </summary>
    public class ImportacaoPorContaEOrdem : TipoIntermedio
    {
        public ImportacaoPorContaEOrdem() : base(2, "Importação por conta e ordem")
        {
        }
    }
}
