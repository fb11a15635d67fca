/*
 * Maps the numeric ST calculation-base mode to a one-character code. 0 stays "0", 4 becomes "1",
 * and 1 to 3 each move up by one, so 2 gives "3". Any other number gives an empty string.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers
{
    public static class HelperModalidadeST
    {
        public static string ObterCodigo(int modalidadeBaseCalculoSt)
        {
            switch (modalidadeBaseCalculoSt)
            {
                case 0:
                    return "0";
                case 4:
                    return "1";
                case 1:
                    return "2";
                case 2:
                    return "3";
                case 3:
                    return "4";
                default:
                    return  string.Empty;
            }
        }
    }
}
