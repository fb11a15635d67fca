namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_MOV of a block's opening record: 0 when the block holds data, 1 when it holds none.
    /// </summary>
    public enum IndicadorDeMovimento
    {
        BlocoComDadosInformados = 0,
        BlocoSemDadosInformados = 1
    }
}
