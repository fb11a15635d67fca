/*
 * Typed Texto setting for an access key, labeled in Portuguese as information available on the
 * city hall portal.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ChaveAcesso : Texto
    {
        public ChaveAcesso(string valor) : base(valor, "Chave de acesso (Informação disponível no portal da prefeitura)")
        {
        }

        public ChaveAcesso() 
        {
        }
    }
}
