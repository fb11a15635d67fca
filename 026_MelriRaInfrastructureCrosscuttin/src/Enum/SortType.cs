namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Order of a repository search; None keeps the store's order.
    /// </summary>
    public enum SortType
    {
        None,
        Ascending,
        Descending
    }
}
