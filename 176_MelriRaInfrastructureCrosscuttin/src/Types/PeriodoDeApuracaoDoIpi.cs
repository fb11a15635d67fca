namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    /// <summary>
    /// IND_APUR of an invoice item (record C170): the IPI period, 0 monthly or 1 ten-day.
    /// </summary>
    public enum PeriodoDeApuracaoDoIpi
    {
        Mensal = 0,
        Decendial = 1
    }
}
