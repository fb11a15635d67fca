/*
 * Text setting holding the default observation for service invoices; the string constructor passes
 * the value and its label to Texto.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ObservacaoPadraoNFSe : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Texto
    {
        public ObservacaoPadraoNFSe(string valor) : base(valor, "Observação padrão para nota fiscal de serviço")
        {
        }

        public ObservacaoPadraoNFSe()
        {
        }
    }
}
