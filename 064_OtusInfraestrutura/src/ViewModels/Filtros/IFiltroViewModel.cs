/*
 * Filter contract exposing a plural description, an integer Codigo and an ISelecaoCommandParameter
 * as Parametro.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public interface IFiltroViewModel
    {
        string DescricaoPlural { get; }
        int Codigo { get; }
        ISelecaoCommandParameter Parametro { get; }
    }
}
