/*
 * Fiscal document denominations valued 0 to 5.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Each Description holds a two-letter code rather than the words of the member name, so the
    /// code text comes only from the attribute.
    /// </summary>
    public enum DenominacaoDoDocumentoFiscal
    {
        [Description("CM")]
        ConferenciaDeMesa = 0,

        [Description("RV")]
        RegistroDeVenda = 1,

        [Description("CC")]
        ComprovanteDeCreditoOuDebito = 2,

        [Description("CN")]
        ComprovanteNaoFiscal = 3,

        [Description("NC")]
        ComprovanteNaoFiscalCancelamento = 4,

        [Description("RG")]
        RelatorioGerencial = 5
    }
}
