/*
 * Prints a chart found in a view by its tag, under a title.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressaoGraficoService
    {
        void ImprimirGrafico(object view, string tagGrafico, string titulo);
    }
}
