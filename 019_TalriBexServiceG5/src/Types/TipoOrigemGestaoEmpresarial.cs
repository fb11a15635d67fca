/*
 * Origin of a business-management entry: financial (0) or movement (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoOrigemGestaoEmpresarial
    {
        Financeira = 0,
        Movimentacao = 1,
    }
}
