/*
 * Observation kinds grouped by interest or purpose. Members 0–3 carry labels, while
 * FisicoNotaFiscal and LivroFiscal (4 and 5) have none.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoObservacao
    {
        [Description("Interesse do Fisco")]
        InteresseFisco = 0,
        [Description("Interesse do Contribuinte")]
        InteresseContribuinte = 1,
        [Description("Calculos")]
        Calculos = 2,
        [Description("Documentos importados")]
        DocumentosImportados = 3,
        FisicoNotaFiscal = 4,
        LivroFiscal = 5
    }
}
