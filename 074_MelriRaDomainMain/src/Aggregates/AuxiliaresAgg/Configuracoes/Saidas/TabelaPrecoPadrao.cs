/*
 * Defines a selection setting for the default price table; the two-argument constructor forwards a
 * reference, its description and a fixed label to Selecao.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TabelaPrecoPadrao : Selecao
    {
        public TabelaPrecoPadrao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Tabela de preço padrão")
        {

        }

        /// <summary>
        /// The parameterless constructor sets Valor to true and ValorPadraoDeFabrica to false, and
        /// gives no reference.
        /// </summary>
        public TabelaPrecoPadrao()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
