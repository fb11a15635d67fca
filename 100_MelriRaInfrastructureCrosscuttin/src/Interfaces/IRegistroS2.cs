/*
 * Exposes only a read-only opening date-time, which IRegistroS2PafEcf extends.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroS2
    {
        DateTime DataHoraDeAbertura { get; }
    }
}
