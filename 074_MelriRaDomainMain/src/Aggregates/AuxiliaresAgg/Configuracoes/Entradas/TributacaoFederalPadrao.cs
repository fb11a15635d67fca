/*
 * Selection setting built on Selecao for the default federal taxation of products registered by
 * NF-e XML import, storing a reference and a description, both null when built without arguments.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class TributacaoFederalPadrao : Selecao
    {
        public TributacaoFederalPadrao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Tributação federal para produtos cadastrados pela importação do XML da NF-e")
        {

        }
        public TributacaoFederalPadrao()
            : base(default(string), default(string), "Tributação federal para produtos cadastrados pela importação do XML da NF-e")
        {
            // The two-argument constructor does not assign Entrada.
            Entrada = this;
        }
    }
}
