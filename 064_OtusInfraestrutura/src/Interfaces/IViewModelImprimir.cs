/*
 * Print metadata for view models: a title, a subtitle and a Retrato orientation flag. The grid
 * variant adds a TagProperty string.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IViewModelImprimir
    {
        string TituloRelatorio { get; }
        string SubTituloRelatorio { get; }
        bool Retrato { get; }
    }

    public interface IViewModelImprimirGrid : IViewModelImprimir
    {
        string TagProperty { get; }
    }
}
