/*
 * Keeps the serie only for modelo "55" issued by a company in one of three listed municipalities;
 * otherwise it returns null.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    public static class HelperSerieSaidaServico
    {
        public const int JoaoPessoa = 2402907;
        public const int Eusebio = 2304285;
        public const int Maracanau = 2307650;
        public const string NFe = "55";

        public static string ObterSerie(this string serie, int municipioEmpresa, string modelo)
        {
            // Calls Equals on modelo, so modelo must not be null. The match on "55" is exact.
            return modelo.Equals(NFe) && (municipioEmpresa == Eusebio || municipioEmpresa == JoaoPessoa || municipioEmpresa == Maracanau) ? serie : null;
        }
    }
}
