namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// Importação por encomenda (code 3).
    /// </summary>
    public class ImportacaoPorEncomenda : TipoIntermedio
    {
        public ImportacaoPorEncomenda() : base(3, "Importação por encomenda")
        {
        }
    }
}
