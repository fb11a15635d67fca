/*
 * Contract for a tab view model with a single parameterless Restore operation.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public interface IAbaMementoViewModel
    {
        void Restore();
    }
}
