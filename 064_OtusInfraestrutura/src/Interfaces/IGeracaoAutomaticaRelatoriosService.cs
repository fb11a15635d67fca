/*
 * Same shape as the fiscal-file generator: one parameterless Executar, here for reports.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IGeracaoAutomaticaRelatoriosService
    {
        void Executar();
    }
}
