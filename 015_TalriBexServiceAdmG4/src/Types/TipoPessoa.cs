/*
 * Estrangeira is an alias that shares Estrangeiro's value, two.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoPessoa
    {
        Fisica = 0,
        Juridica = 1,
        Estrangeiro = 2,
        Estrangeira = Estrangeiro
    }
}
