/*
 * Selection setting built on Selecao that holds a reference and its description under a fixed
 * label; the parameterless constructor passes null for both.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class CfopPadraoEntrada : Selecao
    {
        public CfopPadraoEntrada(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "CFOP padrão para movimentações de entrada")
        {

        }
        public CfopPadraoEntrada()
            : base(default(string), default(string), "CFOP padrão para movimentações de entrada")
        {
            // Entrada is set here only, not by the two-argument constructor.
            Entrada = this;
        }
    }
}
