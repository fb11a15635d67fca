/*
 * Exposes one parameterless Executar method for automatic fiscal file generation.
 */
namespace Otus.Infraestrutura.Interfaces
{
    public interface IGeracaoAutomaticaArquivosFiscaisService
    {
        void Executar();
    }
}
