namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// Units of measure in the codes of the state declarations (DIEF, CENFOP) and of the transport
    /// document record. The unit is read without case or spaces; an unknown unit counts as a unit
    /// (UN).
    /// </summary>
    public static class HelperTiposUnidadeMedida
    {
        private static string Normalizar(string unidade) => (unidade ?? string.Empty).Trim().ToUpperInvariant();

        /// <summary>
        /// DIEF: 01 kilogram, 02 litre, 03 cubic metre, 04 metre, 05 square metre, 06 ton, 07 unit.
        /// </summary>
        public static string ObterUnidadeMedidaDief(string unidade)
        {
            switch (Normalizar(unidade))
            {
                case "KG": return "01";
                case "L":
                case "LT": return "02";
                case "M3": return "03";
                case "M": return "04";
                case "M2": return "05";
                case "T":
                case "TON": return "06";
                default: return "07";
            }
        }

        /// <summary>
        /// CENFOP: the same units as the DIEF, as two letters.
        /// </summary>
        public static string ObterUnidadeMedidaCenfop(string unidade)
        {
            switch (Normalizar(unidade))
            {
                case "KG": return "KG";
                case "L":
                case "LT": return "LT";
                case "M3": return "M3";
                case "M": return "MT";
                case "M2": return "M2";
                case "T":
                case "TON": return "TN";
                default: return "UN";
            }
        }

        /// <summary>
        /// CT-e cargo unit (cUnid): 00 cubic metre, 01 kilogram, 02 ton, 03 unit, 04 litre.
        /// </summary>
        public static string ObterUnidadeMedidaCtc(string unidade)
        {
            switch (Normalizar(unidade))
            {
                case "M3": return "00";
                case "KG": return "01";
                case "T":
                case "TON": return "02";
                case "L":
                case "LT": return "04";
                default: return "03";
            }
        }
    }
}
