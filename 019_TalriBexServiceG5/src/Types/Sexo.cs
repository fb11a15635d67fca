/*
 * Nenhum is 0, Masculino 1 and Feminino 2, even though Feminino is declared first.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Sexo
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Feminino")]
        Feminino = 2,
        [Description("Masculino")]
        Masculino = 1
    }
}
