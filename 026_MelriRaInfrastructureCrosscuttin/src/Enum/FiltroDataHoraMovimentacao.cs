namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The date a document search filters on.
    /// </summary>
    public enum FiltroDataHoraMovimentacao
    {
        DataHoraEmissao = 0,
        DataHoraEntradaSaida = 1,
        DataVenda = 2
    }
}
