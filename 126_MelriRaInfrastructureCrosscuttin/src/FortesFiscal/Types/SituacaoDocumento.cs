/*
 * Document status codes with explicit values, listed out of numeric order. The late-filed states 2
 * and 3 come last, and no member has the value 7.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum SituacaoDocumento
    {
        Normal = 0,
        Cancelado = 1,
        NFeDenegada = 4,
        NFeNumeracaoInutilizada = 5,
        DocumentoFiscalComplementar = 6,
        DocumentoFiscalEmitidoRegimeEspecialNormalEspecifica = 8,
        NormalExtemporaneo = 2,
        CanceladoExtemporaneo = 3
    }
}
