/*
 * Four file kinds valued 0 to 3, without Descriptions.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoArquivo
    {
        Imagem,
        Documento,
        Pdf,
        Xml
    }
}
