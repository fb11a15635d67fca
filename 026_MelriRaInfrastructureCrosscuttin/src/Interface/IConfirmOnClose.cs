/*
 * Contract for objects whose confirm-on-close behaviour can be turned off through
 * DisableConfirmOnClose.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IConfirmOnClose
    {
        void DisableConfirmOnClose();
    }
}
