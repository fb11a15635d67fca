namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// Transport mode of a CT-e or MDF-e (road, road for other services, ...).
    /// </summary>
    public interface IModal
    {
    }
}
