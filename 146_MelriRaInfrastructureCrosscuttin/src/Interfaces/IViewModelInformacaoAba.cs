/*
 * View model that adds read-only title and subtitle strings.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelInformacaoAba : IViewModelBase
    {
        string Titulo { get; }
        string SubTitulo { get; }
    }
}
