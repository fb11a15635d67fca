namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The status of a document sent to the accounting panel.
    /// </summary>
    public enum StatusObjetoZenrizoContabil
    {
        Desconhecido = 0,
        XmlNaoEncontrado = 1,
        Todo = 2,
        Pendente = 3,
        Processando = 4,
        EnviadoErro = 5,
        EnviadoSucesso = 6,
        EnviadoComSucesso = 7,
        ComFalhaDeEnvio = 8,
        NaoEncontrado = 9
    }
}
