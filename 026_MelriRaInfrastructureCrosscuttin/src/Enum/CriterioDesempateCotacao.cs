namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How a quotation breaks a tie between suppliers with the same cost; the entry settings hold
    /// the first, second and third criterion as these codes.
    /// </summary>
    public enum CriterioDesempateCotacao
    {
        Nenhum = 0,
        Prazo = 1,
        Frete = 2,
        CondicaoPagamento = 3,
        UltimaCompraFornecedor = 4
    }
}
