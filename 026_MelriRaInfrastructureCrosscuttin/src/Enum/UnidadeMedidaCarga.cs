namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The unit of measure of a CT-e's cargo (cUnid).
    /// </summary>
    public enum UnidadeMedidaCarga
    {
        M3 = 0,
        Kg = 1,
        Quilograma = Kg,
        Toneladas = 2,
        Unidade = 3,
        Litros = 4,
        MMBTU = 5,
        Caixa = 6,
        Pallet = 7
    }
}
