/*
 * Maps a two-character fiscal document model code to the short species abbreviation written in
 * PhSoftwares records, such as "55" to "NFE" or "01" to "NF1". The comparison is an exact,
 * case-sensitive string match. The returned abbreviations are upper case except "NFCom", which
 * keeps its mixed case.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers
{
    public static class HeperEspecieDocumento
    {
        public static string ObterEspecie(string modeloDocumentoFiscal)
        {
            // Codes mixing a digit and a letter, "2D", "8B" and "1B", only match when passed in
            // upper case.
            switch (modeloDocumentoFiscal)
            {
                case "24":
                    return "ACT";
                case "14":
                    return "BPA";
                case "16":
                    return "BPF";
                case "15":
                    return "BPNB";
                case "13":
                    return "BPR";
                case "10":
                    return "CA";
                case "2D":
                    return "CF";
                case "59":
                    return "CFE";
                case "8B":
                    return "CTA";
                case "09":
                    return "CTAC";
                case "11":
                    return "CTFC";
                case "08":
                    return "CTRC";
                case "57":
                    return "CTE";
                case "17":
                    return "DT";
                case "25":
                    return "MC";
                case "01":
                    return "NF1";
                case "1B":
                    return "NFA";
                case "55":
                    return "NFE";
                case "06":
                    return "NFCEE";
                case "04":
                    return "NFP";
                case "21":
                    return "NFSC";
                case "07":
                    return "NFST";
                case "22":
                    return "NFSTC";
                case "02":
                    return "NFVC";
                case "20":
                    return "OCC";
                case "18":
                    return "RMD";
                case "65":
                    return "NFCE";
                case "28":
                    return "NFGC";
                case "29":
                    return "NFFA";
                case "62":
                    return "NFCom";
                // Unknown models give an empty string. This includes codes such as "98", "03" and
                // "26" that HelperModeloDocumento does translate, so a document can have a table
                // code but no species.
                default:
                    return string.Empty;
            }
        }
    }
}
