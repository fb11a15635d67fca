/*
 * Maps a two-character document model code to an integer code through a fixed table, and returns 0
 * for anything the table does not hold.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers
{
    public static class HelperModelo
    {
        public static int ObterCodigo(string modelo)
        {
            // The match is exact and case-sensitive, so "2d" or " 55" fall to the default. A null
            // modelo also reaches the default and returns 0.
            switch (modelo)
            {
                case "01":
                    return 1;
                case "02":
                    return 2;
                case "04":
                    return 4;
                // The table is not a plain numeric conversion: from here on the returned numbers
                // drift from the model text, for example "06" gives 5 and "10" gives 9.
                case "06":
                    return 5;
                case "07":
                    return 6;
                case "08":
                    return 7;
                case "09":
                    return 8;
                case "10":
                    return 9;
                case "11":
                    return 10;
                case "13":
                    return 11;
                case "14":
                    return 12;
                case "15":
                    return 13;
                case "16":
                    return 14;
                case "17":
                    return 15;
                case "18":
                    return 16;
                case "20":
                    return 17;
                case "21":
                    return 18;
                case "22":
                    return 19;
                case "24":
                    return 20;
                case "25":
                    return 21;
                // Codes that mix a digit and a letter, such as "2D", "1B" and "2E", have their own
                // entries.
                case "2D":
                    return 22;
                // "03" sits out of sequence and returns 24, not 3.
                case "03":
                    return 24;
                case "23":
                    return 25;
                case "26":
                    return 26;
                case "29":
                    return 27;
                case "28":
                    return 28;
                case "55":
                    return 31;
                case "1B":
                    return 32;
                case "2E":
                    return 33;
                case "27":
                    return 38;
                case "57":
                    return 40;
                case "65":
                    return 43;
                case "62":
                    return 44;
                // Callers get 0 for unknown codes, so a 0 cannot be told apart from a missing or
                // mistyped model.
                default:
                    return 0;
            }
        }
    }
}
