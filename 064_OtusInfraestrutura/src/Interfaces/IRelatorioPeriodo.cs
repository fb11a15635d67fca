/*
 * Gives a report its date range as a start and end pair. Nothing in the signature requires inicio
 * to come before fim.
 */
using System;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRelatorioPeriodo
    {
        void DefinirPeriodo(DateTime inicio, DateTime fim);
    }
}
