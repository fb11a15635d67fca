/*
 * Typed Texto setting for a private key, whose fixed Portuguese label tells the user to request it
 * from the city hall.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ChavePrivadaNfseIssWeb : Texto
    {
        public ChavePrivadaNfseIssWeb(string valor) : base(valor, "Chave privada (Entre em contato com a prefeitura para obtê-la)")
        {
        }

        public ChavePrivadaNfseIssWeb() 
        {
        }
    }
}
