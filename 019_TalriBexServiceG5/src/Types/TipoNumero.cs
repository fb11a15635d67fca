/*
 * Number kind: sequential (0, the default) or static (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoNumero
    {
       Sequencial = 0,
       Estatico = 1
    }
}
