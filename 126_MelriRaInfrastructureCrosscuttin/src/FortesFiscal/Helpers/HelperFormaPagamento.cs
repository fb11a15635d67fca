/*
 * Maps a numeric payment species code to a two-character payment code. Card-type species 2 and 7
 * split on the debito flag, and species 5 takes its code from tipoVale.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperFormaPagamento
    {
        public static string ObterCodigoFormaPagamento(int codigoEspeciePagamento, bool debito, int tipoVale)
        {
            switch (codigoEspeciePagamento)
            {
                case 1:
                    return "01";
                case 4:
                    return "02";
                case 2:
                case 7:
                    return debito ? "04" : "03";
                case 3:
                case 9:
                    return "05";
                case 22:
                    return "21";
                case 5:
                    // Uses a two-digit pad: tipoVale 3 gives "03", while 123 stays "123".
                    return tipoVale.ToString("00");
                default:
                    return "99";
            }
        }
    }
}
