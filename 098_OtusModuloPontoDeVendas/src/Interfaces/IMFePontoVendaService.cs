/*
 * Combines ICFeService and IEmissorService and adds a parameterless Inicializar method.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IMFePontoVendaService : ICFeService, IEmissorService
    {
        void Inicializar();
    }
}
