/*
 * Yes/no setting for printing the product image on quotes; Boleano holds the value and label, and
 * the empty constructor sets false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirImagemProdutoOrcamento : Boleano
    {
        public ImprimirImagemProdutoOrcamento(bool valor)
            : base(valor, "Imprimir a imagem do produto no orçamento")
        { }

        public ImprimirImagemProdutoOrcamento()
            : this(false)
        { }
    }
}
