/*
 * Second product type codes 0 and 1, with 9 meaning not applicable.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Types
{
    public enum TipoProduto2
    {
        VeiculosMaquinas = 0,
        ProdutosAnexoIeIILei10485Comerciantes = 1,
        NaoSeAplica = 9
    }
}
