/*
 * Disposable form contract whose only member reports whether the form is valid.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;

    public interface IFormulario : IDisposable
    {
        bool Valido { get; }
    }
}
