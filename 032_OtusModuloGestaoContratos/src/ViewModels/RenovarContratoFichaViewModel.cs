/*
 * Hosts the contract renewal window. The contract DTO arrives as the "Dto" navigation parameter,
 * and saving is allowed only while a form exists and is valid. Saving updates the edited DTO, asks
 * the service to renew the contract by Id, then closes the view.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Wcf;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class RenovarContratoFichaViewModel : FichaBase<GestaoContratoDto, RenovarContratoViewModel>
    {
        public RenovarContratoFichaViewModel() : base("Renovar contrato")
        {
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);

            //Como esse formulário não usa FormularioRegionService, foi necessario desabilitar essa opção
            DisableConfirmOnClose();
        }

        private bool PodeGravar()
        {
            return HelperObject.IsNotNull(Formulario) && Formulario.Valido;
        }

        private async Task Gravar()
        {
            var service = DadosSistema.GetService();

            // Assumes Formulario is a RenovarContratoFormulario. What its ToDto returns is what
            // gets saved.
            var dto = ((RenovarContratoFormulario)Formulario).ToDto<GestaoContratoDto>();
            await service.Canal<IGestaoContratoModuleService, Task<GestaoContratoDto>>(async a => await a.AtualizarAsync(dto));

            // Renewal is requested only after the update completes, as a synchronous call. Only
            // the contract Id is sent in the history DTO.
            service.Canal<IGestaoContratoModuleService, GestaoContratoDto>(x => x.Renovar(new GestaoContratoHistoricoDto
            {
                IdContrato = Dto.Id
            }));

            this.FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // A missing parameter, or one of another type, leaves Dto null.
            Dto = navigationParameters["Dto"] as GestaoContratoDto;
        }

        public GestaoContratoDto Dto { get; set; }
        public ICommand GravarCommand { get; set; }
    }
}
