/*
 * Form view model that saves an initial volume. Persistir converts the form into a VolumeDto and
 * sends it to the module service's Gravar through the injected channel. After that call completes
 * it returns the same DTO to the base class.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class VolumeInicialFichaViewModel : FichaBasePersistir<VolumeDto, VolumeInicialViewModel>
    {
        private readonly IWService _service;

        public VolumeInicialFichaViewModel(IWService service) : base("")
        {
            _service = service;
        }

        protected override async Task<VolumeDto> Persistir(IFormularioEntity formulario)
        {
            VolumeDto volumeInicial = formulario.ToDto<VolumeDto>();
            // The save is awaited, so a service failure surfaces from Persistir before any DTO is
            // returned.
            await _service.Canal<ILivroMovimentacaoCombustivelModuleService, Task>(service => service.Gravar(volumeInicial));
            return volumeInicial;
        }
    }
}
