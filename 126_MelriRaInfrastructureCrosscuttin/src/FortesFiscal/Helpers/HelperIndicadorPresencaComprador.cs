/*
 * Shifts the buyer-presence indicator by one: 0 to 3 become 1 to 4. Every other input, including
 * negatives, becomes 10.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperIndicadorPresencaComprador
    {
        public static int ObterCodigoIndicadorPresencaComprador(this int codigoIndicadorPresencaCompradorNfe)
        {
            switch (codigoIndicadorPresencaCompradorNfe)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 4;
                default:
                    return 10;
            }
        }
    }
}
