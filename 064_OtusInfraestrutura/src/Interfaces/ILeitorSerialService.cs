/*
 * Serial reader contract; received data arrives as strings on WhenDadoRecebido.
 */
using System;

namespace Otus.Infraestrutura.Interfaces
{
    public interface ILeitorSerialService
    {
        void Inicializar();
        IObservable<string> WhenDadoRecebido { get; }
    }
}
