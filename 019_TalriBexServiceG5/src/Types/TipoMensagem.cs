/*
 * Message severity, ordered from information (0) through warning to error (2).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoMensagem
    {
        Informacao = 0,
        Aviso = 1,
        Erro = 2,
    }
}
