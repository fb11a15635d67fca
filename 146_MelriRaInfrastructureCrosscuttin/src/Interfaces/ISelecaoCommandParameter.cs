/*
 * Selection command parameter that names a target view, carries Prism NavigationParameters
 * extended through AdicionarParametro, and has a PodeSelecionar flag.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    using Prism.Regions;

    public interface ISelecaoCommandParameter
    {
        string View { get; }
        NavigationParameters Parametros { get; }
        bool PodeSelecionar { get; }

        void AdicionarParametro(string key, object value);
    }
}
