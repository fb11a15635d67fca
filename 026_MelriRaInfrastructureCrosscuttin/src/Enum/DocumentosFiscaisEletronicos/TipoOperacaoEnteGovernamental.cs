namespace MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Kind of government purchase (tpOperGov): 1 supply, 2 purchase.
    /// </summary>
    public enum TipoOperacaoEnteGovernamental
    {
        Nenhum = 0,
        Fornecimento = 1,
        Compra = 2,
        Venda = 3,
        NaoIdentificado = 4
    }
}
