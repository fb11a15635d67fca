namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of prescription of a controlled medicine (SNGPC).
    /// </summary>
    public enum TipoReceituario
    {
        ReceitaMedicamentoControleEspecial = 0,
        SemReceituario = 1,
        ReceitaMedicamento = 2,
        NotificacaoReceita = 3,
        Simplificado = 4,
        ControleEspecial = 5,
        NotificacaoB2 = 6
    }
}
