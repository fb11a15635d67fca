/*
 * Defines a selection setting for the default carrier; the two-argument constructor forwards the
 * reference, its description and a fixed label to Selecao.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TransportadoraPadrao : Selecao
    {
        public TransportadoraPadrao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Transportadora padrão")
        {
        }

        /// <summary>
        /// Unlike TabelaPrecoPadrao, the parameterless constructor here sets both Valor and
        /// ValorPadraoDeFabrica to false.
        /// </summary>
        public TransportadoraPadrao()
        {
            Valor = false;
            ValorPadraoDeFabrica = false;
        }
    }
}
