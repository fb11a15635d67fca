/*
 * Same shape as IMFePontoVendaService: ICFeService plus IEmissorService and Inicializar.
 */
namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface ISatService : ICFeService, IEmissorService
    {
        void Inicializar();
    }
}
