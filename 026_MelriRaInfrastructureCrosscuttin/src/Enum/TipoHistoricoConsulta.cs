namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Where a price lookup history comes from.
    /// </summary>
    public enum TipoHistoricoConsulta
    {
        Desconhecido = 0,
        GuiaDaFarmacia = 1,
        AbcFarma = 2,
        Importacao = 3
    }
}
