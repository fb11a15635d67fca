/*
 * Distinguishes a folder entry (0, the default) from a file entry (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoElementoDiretorio
    {
        Pasta = 0,
        Arquivo = 1
    }
}
