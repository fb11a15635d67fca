/*
 * Typed Texto setting that pairs a given value with a fixed Portuguese label describing the RPS
 * print-authorization file.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ArquivoAutorizacaoRps : Texto
    {
        public ArquivoAutorizacaoRps(string valor) : base(valor, "Arquivo de autorização de impressão - RPS (Download disponível no portal da prefeitura)")
        {
        }

        public ArquivoAutorizacaoRps() 
        {
        }
    }
}
