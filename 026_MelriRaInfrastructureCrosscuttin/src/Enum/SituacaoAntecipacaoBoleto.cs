namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Whether a bank slip was advanced, as searches filter it.
    /// </summary>
    public enum SituacaoAntecipacaoBoleto
    {
        NaoAntecipado = 0,
        Antecipado = 1,
        todos = 2,
        Todos = todos,
        TodosNaoCanceladosEInativados = 3,
        EmitidosComAntecipacao = 4,
        EmitidosSemAntecipacao = 5
    }
}
