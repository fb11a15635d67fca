/*
 * Disposable tab contract that exposes titles, an optional number, validity and its inner view
 * model.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;

    public interface IAbaViewModelBase : IDisposable
    {
        string SubTitulo { get; }
        string Titulo { get; }
        short? Numero { get; }
        bool Valido { get; }
        IViewModelBase ViewModel { get; }
        /// <summary>
        /// Returns an IAbaViewModelBase, so the call can be chained.
        /// </summary>
        IAbaViewModelBase SetarNumero(short numero);
    }
}
