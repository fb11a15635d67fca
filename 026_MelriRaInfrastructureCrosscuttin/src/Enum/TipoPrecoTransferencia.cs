namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The price a transfer between companies takes.
    /// </summary>
    public enum TipoPrecoTransferencia
    {
        Indefinido = 0,
        UltimaCompra = 1,
        Custo = 2,
        CustoMedio = 3,
        Venda = 4,
        PrecoCompra = 5,
        Transferencia = 6,
        Normal = 7,
        NaoUtilizar = 8
    }
}
