/*
 * Matriz is 0 and the default, and Filial is 1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoCadastro
    {
        Matriz,
        Filial
    }
}
