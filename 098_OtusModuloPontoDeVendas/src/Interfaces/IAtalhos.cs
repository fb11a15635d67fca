/*
 * Contract for a type that exposes Atalhos as a read-only collection of strings.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IAtalhos
    {
        IReadOnlyCollection<string> Atalhos { get; }
    }
}
