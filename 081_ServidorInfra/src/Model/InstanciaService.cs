/*
 * Resolves an instance of T from the bootstrapper's shared container and casts it to T.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Distributed.Boot;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Model
{
    public class InstanciaService : IInstanciaService
    {
        public T RetornarInstancia<T>()
        {
            return (T)Bootstrapper.Container.GetInstance(typeof(T));
        }
    }
}
