/*
 * Install, update or removal operation, with Instalacao at 0 and so the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoInstalacao
    {
        [Description("Instalação")]
        Instalacao = 0,
        [Description("Atualização")]
        Atualizacao = 1,
        [Description("Remoção")]
        Remocao = 2,
    }
}
