namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// Marker of a system edition: a module that implements it is offered in that edition, and a
    /// Sistema implements the one it is; tested with Is&lt;T&gt;.
    /// </summary>
    public interface ISistemaAdministrador
    {
    }
}
