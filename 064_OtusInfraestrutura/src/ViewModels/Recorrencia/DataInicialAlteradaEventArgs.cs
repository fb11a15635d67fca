/*
 * Holds the previous and the new start date of a recurrence for event handlers; both values are
 * set once at construction and are read-only afterwards.
 */
using System;

namespace Otus.Infraestrutura.ViewModels.Recorrencia
{
    public class DataInicialAlteradaEventArgs : EventArgs
    {
        public DataInicialAlteradaEventArgs(DateTime anterior, DateTime nova)
        {
            Anterior = anterior;
            Nova = nova;
        }

        public DateTime Anterior { get; }
        public DateTime Nova { get; }
    }
}
