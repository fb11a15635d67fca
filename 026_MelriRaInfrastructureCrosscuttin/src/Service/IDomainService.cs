namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// Hands out the instance of a domain service; the containers register DomainService&lt;T&gt;
    /// for it as an open generic.
    /// </summary>
    public interface IDomainService<out T> where T : class
    {
        T Instancia { get; }
    }
}
