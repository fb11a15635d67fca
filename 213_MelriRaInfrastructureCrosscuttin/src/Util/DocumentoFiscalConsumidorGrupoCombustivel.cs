/*
 * Maps an IBGE state code to whether, and in which form, the consumer document's fuel group is
 * generated.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    public static class DocumentoFiscalConsumidorGrupoCombustivel
    {
        /// <summary>
        /// The values 0 to 2 are set explicitly, so casting to or from int keeps this mapping.
        /// </summary>
        public enum GrupoCombustivel
        {
            NaoGerarGrupoCombustivel = 0,
            GerarGrupoCombustivel = 1,
            GerarGrupoCombustivelComEncerrante = 2
        }

        public static GrupoCombustivel RetornarGrupoCombustivel(int codigoIbgeUf)
        {
            // Codes that are not listed, such as 99, fall to the default along with 24, 28, 30, 32
            // and 34. For example, 35 gives GerarGrupoCombustivelComEncerrante and 33 gives
            // NaoGerarGrupoCombustivel.
            switch (codigoIbgeUf)
            {
                case 13:
                case 15:
                case 23:
                case 25:
                case 33:
                case 53:
                    return GrupoCombustivel.NaoGerarGrupoCombustivel;

                case 26:
                case 27:
                case 29:
                case 35:
                case 41:
                case 42:
                case 50:
                case 51:
                case 52:
                case 31:
                    return GrupoCombustivel.GerarGrupoCombustivelComEncerrante;

                case 24:
                case 28:
                case 30:
                case 32:
                case 34:
                default:
                    return GrupoCombustivel.GerarGrupoCombustivel;
            }
        }
    }
}
