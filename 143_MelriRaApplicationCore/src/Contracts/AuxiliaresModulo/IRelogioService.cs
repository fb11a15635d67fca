/*
 * Exposes a DataHora value and an Iniciar method; no call order is declared.
 */
using System;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IRelogioService
    {
        DateTime DataHora { get; }
        void Iniciar();
    }
}
