namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a table or customer tab.
    /// </summary>
    public enum TipoMesaContaCliente
    {
        Nenhum = 0,
        Mesa = 1,
        ContaCliente = 2,
        Conta = 3,
        MesaConta = 4,
        MesaTablet = 5,
        NumeroManual = 6
    }
}
