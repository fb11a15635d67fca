namespace MelriRa.Infrastructure.Crosscutting.Attributes
{
    /// <summary>
    /// Kind of value a layout field holds, as FieldAttribute declares it.
    /// </summary>
    public enum DataType
    {
        Default,
        Numeric,
        Time
    }
}
