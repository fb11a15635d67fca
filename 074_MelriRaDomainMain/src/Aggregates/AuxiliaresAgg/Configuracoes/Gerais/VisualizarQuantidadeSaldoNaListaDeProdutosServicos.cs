/*
 * Holds a yes/no setting on the Boleano base, labelled to show the balance quantity in the list of
 * products and services.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class VisualizarQuantidadeSaldoNaListaDeProdutosServicos : Tipos.Boleano
    {
        public VisualizarQuantidadeSaldoNaListaDeProdutosServicos(bool valor) : base(valor, "Visualizar quantidade saldo na lista de produtos e serviços") { }

        public VisualizarQuantidadeSaldoNaListaDeProdutosServicos() { }
    }
}
