using System;

namespace MelriRa.Infrastructure.Crosscutting.Service
{
    /// <summary>
    /// Creates the domain service T on first use and keeps it for as long as this holder lives, so
    /// what the service loads on demand is loaded once per holder.
    /// </summary>
    public class DomainService<T> : IDomainService<T> where T : class, new()
    {
        private readonly Lazy<T> _instancia = new Lazy<T>(() => new T());

        public virtual T Instancia => _instancia.Value;
    }
}
