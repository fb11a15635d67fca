/*
 * The values are not in declaration order: VendaPorUnidade is 6, and the weight variants are 0 and
 * 1.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum MedidaDoProdutoBalancaUranoMaximusETopmax
    {
        VendaPorUnidade = 6,
        VendaPorPesoImprimePrecoNaEtiqueta = 0,
        VendaPorPesoImprimePesoNaEtiqueta = 1
    }
}
