namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// The kind of a street, told by the first word of the address: 1 street (rua), 2 avenue,
    /// 3 lane (travessa), 4 highway (rodovia), 5 square (praça), 6 road (estrada), 7 alley
    /// (alameda); 0 when the word names none of them.
    /// </summary>
    public static class HelperTiposLogradouro
    {
        public static int ObterTipoLogradouro(string logradouro)
        {
            var palavra = PrimeiraPalavra(logradouro);
            switch (palavra)
            {
                case "R":
                case "RUA": return 1;
                case "AV":
                case "AVENIDA": return 2;
                case "TV":
                case "TRAVESSA": return 3;
                case "ROD":
                case "RODOVIA": return 4;
                case "PC":
                case "PRACA":
                case "PRAÇA": return 5;
                case "EST":
                case "ESTRADA": return 6;
                case "AL":
                case "ALAMEDA": return 7;
                default: return 0;
            }
        }

        internal static string PrimeiraPalavra(string texto)
        {
            var partes = (texto ?? string.Empty).Trim().ToUpperInvariant().Split(' ', '.', ',');
            return partes[0];
        }
    }
}
