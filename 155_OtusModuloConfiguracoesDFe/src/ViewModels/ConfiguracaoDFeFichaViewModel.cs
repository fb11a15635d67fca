/*
 * Edit sheet for the server DF-e settings. When the view receives navigation parameters, it
 * fetches the settings once through the service channel and builds the form from a GeralViewModel.
 * The save command turns the form back into a ConfiguracaoServidorDto, sends it with
 * AlterarTipoEmissao and closes the view. Saving is enabled only while a form exists and reports
 * itself valid.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;
using Prism.Regions;
using System;
using System.Windows;

namespace Otus.Modulo.ConfiguracoesDFe.ViewModels
{
    public class ConfiguracaoDFeFichaViewModel : FichaBase<ConfiguracaoServidorDto, GeralViewModel>
    {
        public DelegateCommand GravarCommand { get; set; }


        public ConfiguracaoDFeFichaViewModel()
            : base(string.Empty)
        {
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // Skips reloading when a form already exists, so repeated navigation keeps the
                // user's unsaved edits.
                if (!Formulario.IsNull())
                    return;

                var dto = DadosSistema.GetService().Canal((IConfiguracaoServidorModuleService service) => service.Obter());

                Formulario = new GeralViewModel(dto).CriarFormulario();
            }
            catch (Exception ex)
            {
                // A load failure leaves no usable form, so the view is closed after the error is
                // shown.
                ex.ShowLastException();
                FecharView();
            }
        }

        protected void Gravar()
        {
            try
            {
                var configuracaoDto = (Formulario as IFormularioEntity).ToDto<ConfiguracaoServidorDto>();

                DadosSistema.GetService().Canal((IConfiguracaoServidorModuleService service) => service.AlterarTipoEmissao(configuracaoDto) );

                // Runs only after the service call has succeeded; on failure the catch below shows
                // the message and leaves the view open for another attempt.
                DisableConfirmOnClose();

                FecharView();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        private bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        public override void Dispose()
        {
            GravarCommand = null;

            base.Dispose();
        }
    }
}
