/*
 * DocumentoRegular is 0, DocumentoCancelado 2 and Outros 99; 1 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoDoDocumentoFiscalRegistro1900
    {
        DocumentoRegular,
        DocumentoCancelado = 2,
        Outros = 99
    }
}
