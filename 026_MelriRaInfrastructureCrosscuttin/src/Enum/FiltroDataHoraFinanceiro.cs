namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The date a financial search filters on.
    /// </summary>
    public enum FiltroDataHoraFinanceiro
    {
        Hoje = 0,
        Emissao = 1,
        Inclusao = 2,
        Vencimento = 3,
        Quitacao = 4,
        DataEmissao = 5,
        PorDataEmissao = 6
    }
}
