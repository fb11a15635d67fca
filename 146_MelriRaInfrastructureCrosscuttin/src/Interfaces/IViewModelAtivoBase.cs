/*
 * Exposes AtivouEvent, an event that carries a boolean argument.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using System;

    public interface IViewModelAtivoBase
    {
        event EventHandler<bool> AtivouEvent;
    }
}
