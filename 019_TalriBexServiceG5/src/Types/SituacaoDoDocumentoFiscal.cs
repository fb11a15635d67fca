/*
 * Nine fiscal document situations valued 0 to 8 in declaration order, each with a Portuguese
 * Description for display. Regular, cancelled and complementary documents each have an
 * extemporaneous-bookkeeping counterpart placed directly after them.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoDoDocumentoFiscal
    {
        [Description("Documento regular")]
        DocumentoRegular,
        [Description("Escrituração extemporânea de documento regular")]
        EscrituracaoExtemporaneaDeDocumentoRegular,
        [Description("Documento cancelado")]
        DocumentoCancelado,
        [Description("Escrituração extemporânea de documento cancelado")]
        EscrituracaoExtemporaneaDeDocumentoCancelado,
        [Description("Denegado")]
        Denegado,
        [Description("Numeração inutilizada")]
        NumeracaoInutilizada,
        [Description("Documento Fiscal Complementar")]
        DocumentoFiscalComplementar,
        [Description("Escrituração extemporânea de documento complementar")]
        EscrituracaoExtemporaneaDeDocumentoComplementar,
        /// <summary>
        /// This is the last member, with value 8; adding new members after it leaves earlier values
        /// unchanged.
        /// </summary>
        [Description("Documento Fiscal emitido com base em Regime Especial ou Norma Específica")]
        RegimeEspecialOuNormaEspecifica
    }
}
