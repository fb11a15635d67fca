namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Date layouts written by HelperDate.FormatarData; each name spells its pattern.
    /// </summary>
    public enum FormatoData
    {
        yyyy_MM_dd
    }
}
