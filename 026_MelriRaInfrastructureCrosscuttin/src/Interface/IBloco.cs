namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// A block of a layout file: a holder of records that the file walk enters without writing a
    /// line of its own.
    /// </summary>
    public interface IBloco
    {
    }
}
