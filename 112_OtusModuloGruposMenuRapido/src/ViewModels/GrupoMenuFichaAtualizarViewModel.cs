/*
 * Update form for quick-menu groups. Its save step sends the form's DTO to the group module
 * service, passes the returned DTO to any selection callback, and returns it.
 */
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Threading.Tasks;
using otusPlatformFW = MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GrupoMenuFichaAtualizarViewModel : FichaBaseAtualizar<GrupoMenuRapidoDto, GrupoMenuViewModel, IGrupoMenuModuleService>
    {
        public GrupoMenuFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override async Task<GrupoMenuRapidoDto> Persistir(otusPlatformFW.Mvvm.Interfaces.IFormularioEntity formulario)
        {
            // The channel is obtained from DadosSistema rather than from the service passed to the
            // constructor.
            var produtoModuleService =
                await DadosSistema.GetService().Canal<IGrupoMenuModuleService, Task<GrupoMenuRapidoDto>>(service => service.AtualizarAsync(formulario.ToDto<GrupoMenuRapidoDto>()));

            // The callback is optional; without one, the updated DTO is still returned.
            SelecaoNavigateParameterCallBack?.CallBack(produtoModuleService);

            return produtoModuleService;
        }
    }
}
