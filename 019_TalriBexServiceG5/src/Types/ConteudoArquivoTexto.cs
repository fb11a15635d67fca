/*
 * Text file content kinds; the only member is valued 91, so default value 0 is unnamed.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ConteudoArquivoTexto
    {
        ExtratoDeDocumentosFiscais = 91,
    }
}
