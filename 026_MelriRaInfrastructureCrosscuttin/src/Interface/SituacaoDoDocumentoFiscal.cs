/*
 * Fiscal document status codes 0 to 8, each with a Portuguese description. They cover regular,
 * cancelled, denied, voided-numbering, complementary and special-regime documents, plus
 * late-bookkeeping variants.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum SituacaoDoDocumentoFiscal
    {
        [Descricao("Documento regular")]
        DocumentoRegular = 0,
        /// <summary>
        /// Codes 1, 3 and 7 are the extemporaneous-bookkeeping variants of codes 0, 2 and 6
        /// respectively. Values are explicit, so reordering members leaves stored codes unchanged.
        /// </summary>
        [Descricao("Escrituração extemporânea de documento regular")]
        EscrituracaoExtemporaneaDeDocumentoRegular = 1,
        [Descricao("Documento cancelado")]
        DocumentoCancelado = 2,
        [Descricao("Escrituração extemporânea de documento cancelado")]
        EscrituracaoExtemporaneaDeDocumentoCancelado = 3,
        [Descricao("Denegado")]
        Denegado = 4,
        [Descricao("Numeração inutilizada")]
        NumeracaoInutilizada = 5,
        [Descricao("Documento Fiscal Complementar")]
        DocumentoFiscalComplementar = 6,
        [Descricao("Escrituração extemporânea de documento complementar")]
        EscrituracaoExtemporaneaDeDocumentoComplementar = 7,
        [Descricao("Documento Fiscal emitido com base em Regime Especial ou Norma Específica")]
        RegimeEspecialOuNormaEspecifica = 8
    }
}
