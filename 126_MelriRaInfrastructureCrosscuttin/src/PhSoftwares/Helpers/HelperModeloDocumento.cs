/*
 * Converts two-character fiscal document model codes into the single-character codes of two lookup
 * tables, A and D, and tells whether a model counts as a service invoice. Matching is exact string
 * comparison, so case and leading zeros matter: "2D" matches but "2d" or "8" do not. Every unknown
 * code yields an empty string rather than an error.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers
{
    public static class HelperModeloDocumento
    {
        /// <summary>
        /// Two inputs share an output in this table: "21" and "62" both give "B", so a result
        /// cannot be mapped back to a single model.
        /// </summary>
        public static string ObterCodigoTabelaA(string modeloDocumentoFiscal)
        {
            switch (modeloDocumentoFiscal)
            {
                case "98":
                    return "0";
                case "08":
                    return "1";
                case "01":
                    return "2";
                case "02":
                    return "3";
                case "13":
                    return "4";
                case "2D":
                    return "7";
                case "07":
                    return "9";
                case "22":
                    return "A";
                case "21":
                    return "B";
                case "10":
                    return "C";
                case "15":
                    return "D";
                case "18":
                    return "E";
                case "2E":
                    return "F";
                case "06":
                    return "G";
                case "09":
                    return "H";
                case "14":
                    return "I";
                case "26":
                    return "J";
                case "28":
                    return "L";
                case "59":
                    return "O";
                case "04":
                    return "P";
                case "65":
                    return "R";
                case "67":
                    return "S";
                case "63":
                    return "T";
                case "62":
                    return "B";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Here "21" and "62" both give "A". The same model can receive a different character than
        /// in table A; for instance "06" is "3" here but "G" there.
        /// </summary>
        public static string ObterCodigoTabelaD(string modeloDocumentoFiscal)
        {
            switch (modeloDocumentoFiscal)
            {
                case "98":
                    return "0";
                case "08":
                    return "1";
                case "01":
                    return "2";
                case "06":
                    return "3";
                case "03":
                    return "4";
                case "22":
                    return "5";
                case "07":
                    return "7";
                case "11":
                    return "8";
                case "09":
                    return "9";
                case "21":
                    return "A";
                case "10":
                    return "B";
                case "26":
                    return "C";
                case "28":
                    return "L";
                case "29":
                    return "M";
                case "04":
                    return "P";
                case "67":
                    return "S";
                case "63":
                    return "T";
                case "62":
                    return "A";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Every code listed here has an entry in table D. "03" has none in table A, so
        /// ObterCodigoTabelaA returns an empty string for that service model.
        /// </summary>
        public static bool IsNotaFiscalServico(string modeloDocumentoFiscal)
        {
            return modeloDocumentoFiscal == "98" ||
                   modeloDocumentoFiscal == "06" ||
                   modeloDocumentoFiscal == "03" ||
                   modeloDocumentoFiscal == "22" ||
                   modeloDocumentoFiscal == "07" ||
                   modeloDocumentoFiscal == "21" ||
                   modeloDocumentoFiscal == "62"
                ;
        }
    }
}
