/*
 * Sex, with 0 (Nenhum) as the default when nothing is set.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum Sexo
    {
        Nenhum = 0,
        Feminino = 1,
        Masculino = 2
    }
}
