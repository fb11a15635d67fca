namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// The fuel of a product in the state declaration (DIEF), one character, from the product's
    /// ANP code: its first digits give the family (gasoline 3201..., diesel 8201... and 8202...,
    /// ethanol 8101..., natural gas 2201..., LPG 2102...). Empty when the product is no fuel.
    /// </summary>
    public static class HelperTiposCombustivel
    {
        public static string ObterCodigoCombustivelDief(int codigoAnp)
        {
            var codigo = codigoAnp.ToString();
            if (codigoAnp <= 0 || codigo.Length < 4)
                return string.Empty;

            switch (codigo.Substring(0, 4))
            {
                case "3201": return "1";
                case "8201":
                case "8202": return "2";
                case "8101": return "3";
                case "2201": return "4";
                case "2102": return "5";
                default: return "6";
            }
        }
    }
}
