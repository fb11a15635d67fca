namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// Importação por conta própria (code 1).
    /// </summary>
    public class ImportacaoPorContaPropria : TipoIntermedio
    {
        public ImportacaoPorContaPropria() : base(1, "Importação por conta própria")
        {
        }
    }
}
