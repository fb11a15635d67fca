/*
 * View model for the receipt attachments dialog. Navigation supplies the receipt, and the save
 * command sends the edited attachment list to the receipt service and then closes the view.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoAnexosFichaViewModel :
        FichaBase<RecebimentoDto, RecebimentoAnexosViewModel>
    {
        #region Construtores

        public RecebimentoAnexosFichaViewModel() : base(titulo: "Anexos recebimento")
        {
            // The save command is enabled only while a form exists and reports itself valid.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
            DisableConfirmOnClose();
        }
        private bool PodeGravar()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }
        private async Task Gravar()
        {
            var service = DadosSistema.GetService();

            // The cast throws if Formulario is any other type. ToDto turns the edited form back
            // into a RecebimentoDto for the service.
            var recebimentoDto = ((RecebimentoAnexosFormulario)Formulario).ToDto<RecebimentoDto>();

            service.Canal<IRecebimentoModuleService>(delegate (IRecebimentoModuleService servico)
            {
                servico.SalvarAnexosLista(recebimentoDto);
            });
            // The view closes only after Canal returns from the service call.
            this.FecharView();
        }

        #endregion

        #region Evento

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The as cast leaves Dto null when the "Dto" entry holds a value of another type.
            Dto = navigationParameters["Dto"] as RecebimentoDto;
        }

        #endregion

        #region Properties Binding

        public RecebimentoDto Dto { get; set; }
        public ICommand GravarCommand { get; set; }

        #endregion
    }
}
