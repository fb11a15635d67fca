/*
 * Text setting built on Texto for the default operation nature of purchases; the parameterless
 * constructor passes a null string.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class NaturezaOperacaoPadraoCompra : Texto
    {
        public NaturezaOperacaoPadraoCompra(string valor)
            : base(valor, "Natureza de operação padrão para movimentação de compra")
        {

        }
        public NaturezaOperacaoPadraoCompra()
            : base(default(string), "Natureza de operação padrão para movimentação de compra")
        {
            // Only this constructor assigns Entrada to the instance itself.
            Entrada = this;
        }
    }
}
