namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// The kind of a neighbourhood, told by its first word: 1 centre, 2 garden (jardim), 3 village
    /// (vila), 4 housing estate (conjunto), 5 park (parque), 6 residential; 0 for any other name.
    /// </summary>
    public static class HelperTiposBairro
    {
        public static int ObterTipoBairro(string bairro)
        {
            switch (HelperTiposLogradouro.PrimeiraPalavra(bairro))
            {
                case "CENTRO": return 1;
                case "JD":
                case "JARDIM": return 2;
                case "VL":
                case "VILA": return 3;
                case "CJ":
                case "CONJUNTO": return 4;
                case "PQ":
                case "PARQUE": return 5;
                case "RESIDENCIAL": return 6;
                default: return 0;
            }
        }
    }
}
