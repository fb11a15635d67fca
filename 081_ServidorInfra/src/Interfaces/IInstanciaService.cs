/*
 * Declares one generic method that returns an instance of whatever type T the caller requests.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IInstanciaService
    {
        T RetornarInstancia<T>();
    }
}
