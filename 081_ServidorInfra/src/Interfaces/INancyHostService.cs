/*
 * Declares Start and Stop plus IDisposable, so implementations also expose Dispose for using
 * blocks.
 */
using System;

namespace Servidor.Infra.Interfaces
{
    public interface INancyHostService : IDisposable
    {
        void Start();
        void Stop();
    }
}
