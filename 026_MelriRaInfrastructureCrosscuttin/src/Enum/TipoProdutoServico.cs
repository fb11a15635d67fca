namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of an item of the catalogue: a product, a service, or a product of a kind that the
    /// fiscal files treat apart (fuel, medicine).
    /// </summary>
    public enum TipoProdutoServico
    {
        Produto = 0,
        Servico = 1,
        SERVICO = Servico,
        Combustivel = 2,
        Medicamento = 3,
        Mercadoria = 4,
        Produzido = 5,
        Codigo = 6
    }
}
