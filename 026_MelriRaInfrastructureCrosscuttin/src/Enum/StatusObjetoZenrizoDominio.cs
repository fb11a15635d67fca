namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The status of a document sent to the accounting system.
    /// </summary>
    public enum StatusObjetoZenrizoDominio
    {
        RetornoRecebido = 0,
        Incluir = 1,
        Consultar = 2,
        Pendente = 3,
        EnviadoSucesso = 4,
        RetornoRecebidoComErro = 5,
        AguardandoEnvio = 6
    }
}
