/*
 * Edit screen for the single encargo social record. When navigation parameters arrive, it fetches
 * the record once from the service and wraps it in an EncargoSocialFormulario. GravarCommand turns
 * the form back into a DTO, sends it to SalvarAsync and closes the view. The command is enabled
 * only while a form exists and reports itself valid.
 */
using System;
using System.Threading.Tasks;
using Prism.Regions;
using System.Windows.Input;
using System.Windows;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.EncargosSocial;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.EncargosSocial.ViewModels
{
    public class EncargoSocialFichaViewModel : FichaBase<EncargoSocialDto, EncargoSocialViewModel>
    {
        #region Private Fields

        private readonly IWService _service;

        #endregion Private Fields

        #region Public Constructors

        public EncargoSocialFichaViewModel(IWService service) : base(string.Empty)
        {
            _service = service;
            // PodeGravar supplies the can-execute check, so the command is disabled until a form
            // exists and is valid.
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
        }

        #endregion Public Constructors

        #region Private Methods

        private void Gravar()
        {
            try
            {
                var dtoParametroFiscal = (Formulario as IFormularioEntity).ToDto<EncargoSocialDto>();
                _service.Canal<IEncargoSocialModuleService, Task>(service => service.SalvarAsync(dtoParametroFiscal));

                // Confirm-on-close is switched off first, so the FecharView that follows a save
                // runs with it disabled.
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception erro)
            {
                // Any failure while building the DTO or calling the service leaves the view open
                // and shows the exception.
                HelperException.ShowLastException(erro);
            }
        }

        private bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Runs each time navigation parameters are supplied. Only the first call loads data.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            try
            {
                // A form that already exists is kept, so navigating to the view again does not
                // reload it or discard edits.
                if (!HelperObject.IsNull(Formulario))
                {
                    return;
                }

                // If the returned task faults, .Result throws an AggregateException, and the
                // service's own error is its InnerException. That is why the catch below shows
                // both messages.
                var dtoParametroFiscal = _service.Canal<IEncargoSocialModuleService, Task<EncargoSocialDto>>(service => service.ObterDtoAsync()).Result;
                Formulario = new EncargoSocialFormulario(dtoParametroFiscal);
            }
            catch (Exception erro)
            {
                DialogoFactory.MostrarDialogoConfirma($"{erro.Message}{Environment.NewLine}{erro.InnerException?.Message}");
                // A failed load closes the view instead of leaving it open with no form.
                FecharView();
            }
        }

        #endregion Protected Methods

        #region Public Properties

        public ICommand GravarCommand { get; set; }

        #endregion Public Properties
    }
}
