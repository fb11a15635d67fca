namespace MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Whether the sale went through an intermediary platform (indIntermed): 0 no, 1 yes; Desconhecido builds no intermediary group.
    /// </summary>
    public enum IndicadorIntermediador
    {
        OperacaoSemIntermediador = 0,
        OperacaoComIntermediador = 1,
        Desconhecido = 9
    }
}
