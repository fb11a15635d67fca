namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_OPER of a fiscal document: 0 entry (purchase), 1 exit (sale or service rendered).
    /// </summary>
    public enum TipoDeOperacao
    {
        Entrada = 0,
        Saida = 1
    }
}
