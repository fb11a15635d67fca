/*
 * Proxy password setting built on the Senha base type, with a fixed label and a parameterless
 * constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class SenhaProxy : Senha
    {
        public SenhaProxy(string valor) : base(valor, "Senha")
        {
        }

        public SenhaProxy() : base()
        {
        }
    }
}
