/*
 * Start and stop pair, Iniciar and Parar, with no arguments and no results.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IRegeneracaoAutomaticaTimerService
    {
        void Iniciar();
        void Parar();
    }
}
