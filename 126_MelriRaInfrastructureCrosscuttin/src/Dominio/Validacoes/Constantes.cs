namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Validacoes
{
    /// <summary>
    /// The small numbers the records write: field widths, decimal places and the 0/1 codes of
    /// their indicators.
    /// </summary>
    public static class Constantes
    {
        public const int NUM_ZERO = 0;
        public const int NUM_UM = 1;
        public const int NUM_DOIS = 2;
        public const int NUM_TRES = 3;
        public const int NUM_QUATRO = 4;
    }
}
