/*
 * Specific product categories; Nenhum = 0 marks a product outside all four.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum ProdutoEspecifico
    {
        Nenhum = 0,
        Combustivel = 1,
        Medicamento = 2,
        PapelImune = 3,
        VeiculoNovo = 4
    }
}
