/*
 * Selection setting built on Selecao for the default state taxation of products registered by NF-e
 * XML import; the parameterless constructor passes a null reference and a null description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class TributacaoEstadualPadrao : Selecao
    {
        public TributacaoEstadualPadrao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Tributação estadual para produtos cadastrados pela importação do XML da NF-e")
        {

        }
        public TributacaoEstadualPadrao()
            : base(default(string), default(string), "Tributação estadual para produtos cadastrados pela importação do XML da NF-e")
        {
            // Only this constructor assigns Entrada.
            Entrada = this;
        }
    }
}
