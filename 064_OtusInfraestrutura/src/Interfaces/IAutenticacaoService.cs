/*
 * Exposes an ISessaoService instance plus separate Inicializar and Configurar steps.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IAutenticacaoService
    {
        ISessaoService Instancia { get; }
        void Inicializar();
        void Configurar();
    }
}
