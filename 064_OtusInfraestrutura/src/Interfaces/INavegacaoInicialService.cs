/*
 * One void, argumentless call, Navegar, so the implementation alone picks where to go.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface INavegacaoInicialService
    {
        void Navegar();
    }
}
