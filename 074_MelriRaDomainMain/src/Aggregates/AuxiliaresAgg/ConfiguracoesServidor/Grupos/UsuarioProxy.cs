/*
 * Proxy user-name setting built on the Texto base type, with a fixed label and a parameterless
 * constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class UsuarioProxy : Texto
    {
        public UsuarioProxy(string valor) : base(valor, "Usuário")
        {
        }

        public UsuarioProxy() : base()
        {
        }
    }
}
