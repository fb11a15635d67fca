namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP
{
    /// <summary>
    /// Products of the ANP table that the documents treat apart.
    /// </summary>
    public static class TipoProdutoANPValueObjectService
    {
        /// <summary>
        /// Liquefied petroleum gas, the product whose fuel group carries the natural gas
        /// percentages.
        /// </summary>
        public static TipoProdutoANP Glp { get; } = new TipoProdutoANP(210203001, "GLP");
    }
}
