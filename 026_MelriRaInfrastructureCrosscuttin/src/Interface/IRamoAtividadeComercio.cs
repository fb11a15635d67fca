namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// Marker of a line of business: a module that implements it is offered to companies of that
    /// line; tested with Is&lt;T&gt;.
    /// </summary>
    public interface IRamoAtividadeComercio
    {
    }
}
