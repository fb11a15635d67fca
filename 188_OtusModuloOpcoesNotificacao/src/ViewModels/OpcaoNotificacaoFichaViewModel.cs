/*
 * Edit screen for the full list of notification options. When the form is built, it loads the
 * stored options from the service and wraps them in a form object. On save, it converts the form
 * back into DTOs, sends them through the service channel and closes the view. The save command is
 * enabled only while a form exists and reports itself valid.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.OpcoesNotificacao.ViewModels
{
    public class OpcaoNotificacaoFichaViewModel : FichaBase<IEnumerable<OpcaoNotificacaoDto>, OpcaoNotificacaoViewModel>
    {
        private readonly IWService _service;

        public OpcaoNotificacaoFichaViewModel(IWService service)
            : base("Opções de notificação ao solicitar garçom")
        {
            _service = service;
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        private void Gravar()
        {
            try
            {
                // The form is turned back into the DTO collection through IFormularioEntity, which
                // carries the edited list items.
                var dtos = (Formulario as IFormularioEntity).ToDto<IEnumerable<OpcaoNotificacaoDto>>();
                _service.Canal<IOpcaoNotificacaoModuleService, Task>(service => service.Salvar(dtos));

                // Confirmation on close is turned off before closing, so leaving after a save does
                // not prompt.
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception e)
            {
                // A failure in conversion or in the call is shown, and the view stays open.
                e.ShowLastException();
            }
        }

        private bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        protected override void CriarFormulario()
        {
            try
            {
                // .Result blocks until the service returns the stored options.
                var dtos = _service.Canal<IOpcaoNotificacaoModuleService, Task<IEnumerable<OpcaoNotificacaoDto>>>
                    (service => service.Obter()).Result;
                Formulario = new OpcaoNotificacaoFormulario(dtos);
            }
            catch (Exception exception)
            {
                // The inner message is appended only when present; otherwise ?. yields null and
                // just a trailing newline remains.
                string mensagem = exception.Message + Environment.NewLine + exception.InnerException?.Message;
                DialogoFactory.MostrarDialogoConfirma(mensagem, false, HorizontalAlignment.Center);
                // With no form to edit, the view is closed straight away.
                FecharView();
            }
        }

        public ICommand GravarCommand { get; set; }
    }
}
