namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of file exported for the Siescon accounting layout.
    /// </summary>
    public enum TipoArquivoSiescon
    {
        Movimentacoes = 0,
        Despesa = 1,
        Receita = 2
    }
}
