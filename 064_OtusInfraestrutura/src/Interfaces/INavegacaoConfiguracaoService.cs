/*
 * One void, argumentless call, Configurar, so any inputs come from the implementation's own
 * dependencies.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface INavegacaoConfiguracaoService
    {
        void Configurar();
    }
}
