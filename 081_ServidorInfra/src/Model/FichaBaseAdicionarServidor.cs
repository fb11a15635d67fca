/*
 * Persisting form base for inclusion: the title gets the prefix "Inclusão: ", and saving converts
 * the form to a TDto and sends it through the service channel's AdicionarAsync.
 */
using System.Threading.Tasks;
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Infra.Model
{
    public abstract class FichaBaseAdicionarServidor<TDto, TViewModel, TService> : FichaBasePersistirServidor<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
        where TService : MelriRa.Distributed.Wcf.Main.Contracts.IAdicionar<TDto>
    {
        protected readonly IWService _service;

        protected FichaBaseAdicionarServidor(IWService service)
            : base("Inclusão: ")
        {
            _service = service;
        }

        protected override async Task<TDto> Persistir(IFormularioEntity formulario)
        {
            // The DTO returned by the service is what the base's Gravar stores in DtoAtualizado.
            return await _service.Canal<TService, Task<TDto>>(service => service.AdicionarAsync(formulario.ToDto<TDto>()));
        }
    }
}
