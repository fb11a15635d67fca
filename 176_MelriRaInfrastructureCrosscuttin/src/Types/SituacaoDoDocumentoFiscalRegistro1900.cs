/*
 * Document status codes 0, 2 and 99; value 1 has no member.
 */
namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum SituacaoDoDocumentoFiscalRegistro1900
    {
        DocumentoRegular = 0,
        DocumentoCancelado = 2,
        Outros = 99
    }
}
